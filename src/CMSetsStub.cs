/*
 * Server-side receiver for calls made through CMSetsProxy on one ICMSets instance. Receive reads
 * the module id and function id, decodes the arguments in the order the proxy wrote them, frees
 * the request, calls the instance and returns a reply buffer holding the encoded result.
 * Remove-ref messages lower the reference count through the connection handler instead of calling
 * the instance.
 */
namespace Ixvera.IFace.Colori
{
	internal class CMSetsStub : Ixvera.Proglibs.Ipc2.IStub
	{
		private readonly byte mModuleId;
		private readonly Ixvera.Proglibs.Ipc2.ConnectionHandler mConnection;
		private readonly IInterfaceBrokers mBrokers;

		/// <summary>
		/// References the client holds through this stub. It starts at 1, like a new proxy, so a
		/// proxy's single-reference release brings it to 0.
		/// </summary>
		private int mReferenceCount = 1;

		internal CMSetsStub(object key, int id,
			Ixvera.Proglibs.Ipc2.ConnectionHandler ch, IInterfaceBrokers brokers, ICMSets instance)
		{
			this.mModuleId = ch.GetModuleId("colori");

			Key = key;
			Id = id;
			mConnection = ch;
			mBrokers = brokers;
			Instance = instance;
		}

		internal ICMSets Instance { get; }

		public int Id { get; }

		public object Key { get; }

		/// <summary>
		/// Reports every function id as loggable.
		/// </summary>
		public bool LogCall(int methodId)
		{
			return true;
		}

		/// <summary>
		/// The stub id that the proxy writes first is not read here; data starts at the module id.
		/// </summary>
		public Ixvera.Proglibs.Ipc2.ByteStream Receive(Ixvera.Proglibs.Ipc2.ByteStream data,
			Ixvera.Proglibs.Ipc2.ConnectionHandler ch)
		{
			Ixvera.Proglibs.Ipc2.ByteStream result = null;

			// Read to move past the module byte that the proxy writes before the function id.
			var moduleId = Ixvera.Proglibs.Ipc2.ByteMarshaller.Decode(data.Reader, ch);
			int methodId = Ixvera.Proglibs.Ipc2.IntMarshaller.Decode(data.Reader, ch);
			FunctionID function = (FunctionID)methodId;
			switch (function)
			{

				// The amount is the whole count the proxy sends on release; the request is freed
				// only after it is read, and the reply is empty.
				case FunctionID.CMSETS__REMOVE_REF:
				{
					var amount = Ixvera.Proglibs.Ipc2.IntMarshaller.Decode(data.Reader, ch);

					DecreaseReferenceCountLocked(amount);
					result = ch.Allocate(0);
					ch.Free(data);
				}
				break;

				case FunctionID.CMSETS_SUBSCRIBE_CM_SETS_LISTENER:
				{
					// The request buffer is freed right after decoding and before the instance is
					// called, since nothing more is read from it.
					var listener = CMSetsListenerMarshaller.Decode(data.Reader, ch, mBrokers);
					
					ch.Free(data);

											
						this.Instance.SubscribeCMSetsListener(listener);
						// Void methods still get a zero-length reply, which the proxy frees.
						int sendBufferSize = 0;
						result = ch.Allocate(sendBufferSize);
				}
				break;

				case FunctionID.CMSETS_UNSUBSCRIBE_CM_SETS_LISTENER:
				{
					var listener = CMSetsListenerMarshaller.Decode(data.Reader, ch, mBrokers);
					
					ch.Free(data);

											
						this.Instance.UnsubscribeCMSetsListener(listener);
						int sendBufferSize = 0;
						result = ch.Allocate(sendBufferSize);
				}
				break;

				case FunctionID.CMSETS_GET_NAMES:
				{
					ch.Free(data);

											
						// The reply is sized first from NameListMarshaller.SizeOf, so the buffer
						// is allocated once before the list is written into it.
						var names = this.Instance.GetNames();
						int sendBufferSize = 0;
						sendBufferSize += NameListMarshaller.SizeOf(names);
						result = ch.Allocate(sendBufferSize);
						
						NameListMarshaller.Encode(result.Writer, names, ch, mBrokers);
				}
				break;

				case FunctionID.CMSETS_FIND:
				{
					var filter = Ixvera.Proglibs.Ipc2.StringMarshaller.Decode(data.Reader, ch);
					
					ch.Free(data);

											
						var found = this.Instance.Find(filter);
						int sendBufferSize = 0;
						sendBufferSize += NameListMarshaller.SizeOf(found);
						result = ch.Allocate(sendBufferSize);
						
						NameListMarshaller.Encode(result.Writer, found, ch, mBrokers);
				}
				break;

				case FunctionID.CMSETS_CONTAINS:
				{
					var name = Ixvera.Proglibs.Ipc2.StringMarshaller.Decode(data.Reader, ch);
					
					ch.Free(data);

											
						var contains = this.Instance.Contains(name);
						int sendBufferSize = 0;
						// One bool result; the reply size comes from BoolMarshaller.SizeOf.
						sendBufferSize += Ixvera.Proglibs.Ipc2.BoolMarshaller.SizeOf(contains);
						result = ch.Allocate(sendBufferSize);
						Ixvera.Proglibs.Ipc2.BoolMarshaller.Encode(result.Writer, contains, ch);
				}
				break;

				case FunctionID.CMSETS_GET:
				{
					var name = Ixvera.Proglibs.Ipc2.StringMarshaller.Decode(data.Reader, ch);
					
					ch.Free(data);

											
						var cmSet = this.Instance.Get(name);
						int sendBufferSize = 0;
						// The returned set goes out through CMSetMarshaller with this connection
						// and the brokers.
						sendBufferSize += CMSetMarshaller.SizeOf(cmSet);
						result = ch.Allocate(sendBufferSize);
						
						CMSetMarshaller.Encode(result.Writer, cmSet, ch, mBrokers);
				}
				break;

				case FunctionID.CMSETS_ADD:
				{
					// Name before the profile list, the same order CMSetsProxy.Add writes them.
					var name = Ixvera.Proglibs.Ipc2.StringMarshaller.Decode(data.Reader, ch);
					
					var profiles = NameListMarshaller.Decode(data.Reader, ch, mBrokers);
					
					ch.Free(data);

											
						var added = this.Instance.Add(name, profiles);
						int sendBufferSize = 0;
						sendBufferSize += Ixvera.Proglibs.Ipc2.BoolMarshaller.SizeOf(added);
						result = ch.Allocate(sendBufferSize);
						Ixvera.Proglibs.Ipc2.BoolMarshaller.Encode(result.Writer, added, ch);
				}
				break;

				case FunctionID.CMSETS_REMOVE:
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

				case FunctionID.CMSETS_RENAME:
				{
					// Old name, then new name, mirroring the proxy's write order.
					var oldname = Ixvera.Proglibs.Ipc2.StringMarshaller.Decode(data.Reader, ch);
					
					var newname = Ixvera.Proglibs.Ipc2.StringMarshaller.Decode(data.Reader, ch);
					
					ch.Free(data);

											
						var renamed = this.Instance.Rename(oldname, newname);
						int sendBufferSize = 0;
						sendBufferSize += Ixvera.Proglibs.Ipc2.BoolMarshaller.SizeOf(renamed);
						result = ch.Allocate(sendBufferSize);
						Ixvera.Proglibs.Ipc2.BoolMarshaller.Encode(result.Writer, renamed, ch);
				}
				break;

				case FunctionID.CMSETS_COPY:
				{
					var oldname = Ixvera.Proglibs.Ipc2.StringMarshaller.Decode(data.Reader, ch);
					
					var newname = Ixvera.Proglibs.Ipc2.StringMarshaller.Decode(data.Reader, ch);
					
					ch.Free(data);

											
						var copied = this.Instance.Copy(oldname, newname);
						int sendBufferSize = 0;
						sendBufferSize += Ixvera.Proglibs.Ipc2.BoolMarshaller.SizeOf(copied);
						result = ch.Allocate(sendBufferSize);
						Ixvera.Proglibs.Ipc2.BoolMarshaller.Encode(result.Writer, copied, ch);
				}
				break;

				// An unknown function id is reported as fatal and no reply is allocated.
				default:
					Ixvera.Proglibs.Dus.Dus.Fatal("Unsupported method: " + methodId, "DUS",
						"C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\CMSetsStub.cs", 261, "Receive");
					break;
			}

			return result;
		}

		public void IncreaseReferenceCount()
		{
			mReferenceCount++;
		}

		/// <summary>
		/// Subtracts the amount and returns what is left: with a count of 3 and an amount of 3 it
		/// returns 0. A result below 0 fails the assert.
		/// </summary>
		public int DecreaseReferenceCount(int amount)
		{
			mReferenceCount -= amount;
			Ixvera.Proglibs.Dus.Dus.Assert(mReferenceCount >= 0, "Negative reference count", "DUS",
				"C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\CMSetsStub.cs", 279, "DecreaseReferenceCount");
			return mReferenceCount;
		}

		/// <summary>
		/// Hands the amount and the ICMSets type to the connection handler rather than changing the
		/// count here.
		/// </summary>
		private void DecreaseReferenceCountLocked(int amount)
		{
			mConnection.DecreaseStubReferenceCount(this, amount, typeof(ICMSets));
		}
	}
}
