/*
 * Server-side receiver for ICurvePresets calls. Receive skips the module id, dispatches on the
 * function id, decodes the arguments, frees the request, calls the instance and returns an encoded
 * reply. Remove-ref messages go to the connection handler to lower the reference count, as in
 * CMSetsStub.
 */
namespace Ixvera.IFace.Colori
{
	internal class CurvePresetsStub : Ixvera.Proglibs.Ipc2.IStub
	{
		private readonly byte mModuleId;
		private readonly Ixvera.Proglibs.Ipc2.ConnectionHandler mConnection;
		private readonly IInterfaceBrokers mBrokers;

		/// <summary>
		/// Starts at 1 and is lowered by the amounts that remove-ref messages carry.
		/// </summary>
		private int mReferenceCount = 1;

		internal CurvePresetsStub(object key, int id,
			Ixvera.Proglibs.Ipc2.ConnectionHandler ch, IInterfaceBrokers brokers, ICurvePresets instance)
		{
			this.mModuleId = ch.GetModuleId("colori");

			Key = key;
			Id = id;
			mConnection = ch;
			mBrokers = brokers;
			Instance = instance;
		}

		internal ICurvePresets Instance { get; }

		public int Id { get; }

		public object Key { get; }

		public bool LogCall(int methodId)
		{
			return true;
		}

		public Ixvera.Proglibs.Ipc2.ByteStream Receive(Ixvera.Proglibs.Ipc2.ByteStream data,
			Ixvera.Proglibs.Ipc2.ConnectionHandler ch)
		{
			Ixvera.Proglibs.Ipc2.ByteStream result = null;

			// Read to step past the module byte ahead of the function id.
			var moduleId = Ixvera.Proglibs.Ipc2.ByteMarshaller.Decode(data.Reader, ch);
			int methodId = Ixvera.Proglibs.Ipc2.IntMarshaller.Decode(data.Reader, ch);
			FunctionID function = (FunctionID)methodId;
			switch (function)
			{

				case FunctionID.CURVEPRESETS__REMOVE_REF:
				{
					// The count handed back by the client; the request is freed after it is read,
					// and the reply is empty.
					var amount = Ixvera.Proglibs.Ipc2.IntMarshaller.Decode(data.Reader, ch);

					DecreaseReferenceCountLocked(amount);
					result = ch.Allocate(0);
					ch.Free(data);
				}
				break;

				// No arguments, so the request is freed at once and the name list becomes the
				// reply.
				case FunctionID.CURVEPRESETS_GET_NAMES:
				{
					ch.Free(data);

											
						var names = this.Instance.GetNames();
						int sendBufferSize = 0;
						sendBufferSize += NameListMarshaller.SizeOf(names);
						result = ch.Allocate(sendBufferSize);
						
						NameListMarshaller.Encode(result.Writer, names, ch, mBrokers);
				}
				break;

				case FunctionID.CURVEPRESETS_GET:
				{
					var name = Ixvera.Proglibs.Ipc2.StringMarshaller.Decode(data.Reader, ch);
					
					ch.Free(data);

											
						// Get has an out parameter, so settings starts at its default and the call
						// fills it. The found flag and the settings are both sent, in that order,
						// even when found is false.
						CmykCurveSettings settings = default(CmykCurveSettings);
						var found = this.Instance.Get(name, out settings);
						int sendBufferSize = 0;
						sendBufferSize += Ixvera.Proglibs.Ipc2.BoolMarshaller.SizeOf(found);
					// Reply size is the bool size plus the settings size, so one allocation holds
					// both values.
					sendBufferSize += CmykCurveSettingsMarshaller.SizeOf(settings);
						result = ch.Allocate(sendBufferSize);
						Ixvera.Proglibs.Ipc2.BoolMarshaller.Encode(result.Writer, found, ch);
					
					CmykCurveSettingsMarshaller.Encode(result.Writer, settings, ch, mBrokers);
				}
				break;

				// The whole settings value is the only argument; the reply is empty.
				case FunctionID.CURVEPRESETS_ADD:
				{
					var settings = CmykCurveSettingsMarshaller.Decode(data.Reader, ch, mBrokers);
					
					ch.Free(data);

											
						this.Instance.Add(settings);
						int sendBufferSize = 0;
						result = ch.Allocate(sendBufferSize);
				}
				break;

				case FunctionID.CURVEPRESETS_REMOVE:
				{
					var name = Ixvera.Proglibs.Ipc2.StringMarshaller.Decode(data.Reader, ch);
					
					ch.Free(data);

											
						var removed = this.Instance.Remove(name);
						int sendBufferSize = 0;
						sendBufferSize += Ixvera.Proglibs.Ipc2.BoolMarshaller.SizeOf(removed);
						result = ch.Allocate(sendBufferSize);
						Ixvera.Proglibs.Ipc2.BoolMarshaller.Encode(result.Writer, removed, ch);
				}
				break;

				// An unknown function id is reported as fatal and no reply is allocated.
				default:
					Ixvera.Proglibs.Dus.Dus.Fatal("Unsupported method: " + methodId, "DUS",
						"C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\CurvePresetsStub.cs", 146, "Receive");
					break;
			}

			return result;
		}

		public void IncreaseReferenceCount()
		{
			mReferenceCount++;
		}

		/// <summary>
		/// Subtracts the amount and returns the rest: a count of 2 and an amount of 2 give 0, and a
		/// negative result fails the assert.
		/// </summary>
		public int DecreaseReferenceCount(int amount)
		{
			mReferenceCount -= amount;
			Ixvera.Proglibs.Dus.Dus.Assert(mReferenceCount >= 0, "Negative reference count", "DUS",
				"C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\CurvePresetsStub.cs", 164, "DecreaseReferenceCount");
			return mReferenceCount;
		}

		/// <summary>
		/// Sends the amount and the ICurvePresets type to the connection handler instead of
		/// changing the count here.
		/// </summary>
		private void DecreaseReferenceCountLocked(int amount)
		{
			mConnection.DecreaseStubReferenceCount(this, amount, typeof(ICurvePresets));
		}
	}
}
