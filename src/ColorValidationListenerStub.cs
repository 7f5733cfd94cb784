/*
 * Receives calls from the remote proxy of a listener and replays them on a local
 * IColorValidationListener. Receive reads the module byte and a function ID from the request, then
 * acts on that ID. For a listener method it decodes the arguments, frees the request, calls
 * Instance and answers with a zero-length reply. A REMOVE_REF message instead lowers the reference
 * count through the connection handler by the amount the proxy sent.
 */
using Ixvera.Proglibs.Dus;
using Ixvera.Proglibs.Ipc2;
using System.Collections.Generic;

namespace Ixvera.IFace.Colori {
/// <internal />
	internal class ColorValidationListenerStub : IStub {
		internal IColorValidationListener Instance { get; }
		public int Id { get; }
		public object Key { get; }
		private readonly byte mModuleId;
		private readonly ConnectionHandler mConnection;
		private readonly IInterfaceBrokers mBrokers;
		/// <summary>
		/// Starts at 1; DecreaseReferenceCount subtracts the amounts that proxies report in
		/// REMOVE_REF messages.
		/// </summary>
		private int mReferenceCount = 1;
		internal ColorValidationListenerStub(object key, int id, ConnectionHandler ch, IInterfaceBrokers brokers, IColorValidationListener instance) {
			mModuleId = ch.GetModuleId("colori");
			Key = key;
			Id = id;
			mConnection = ch;
			mBrokers = brokers;
			Instance = instance;
		}

		public bool LogCall(int methodId) {
			return true;
		}

		public ByteStream Receive(ByteStream data, ConnectionHandler ch) {
			ByteStream bRet = null;

			// The module byte is read only to move past it, and its value is discarded; the stub
			// ID is not read here.
			ByteMarshaller.Decode(data.Reader, ch);
			int iMethod = IntMarshaller.Decode(data.Reader, ch);
			FunctionID method = (FunctionID)iMethod;
			switch (method) {
				case FunctionID.COLORVALIDATIONLISTENER__REMOVE_REF : {
					int amount = IntMarshaller.Decode(data.Reader, ch);
					// amount is the whole count the proxy built up, not 1: a proxy whose count was
					// raised twice sends 3.
					DecreaseReferenceCountLocked(amount);
					bRet = ch.Allocate(0);
					ch.Free(data);
					break;
				}
				case FunctionID.COLORVALIDATIONLISTENER_COLOR_VALIDATION_SCENARIO_CHANGED : {
					ColorValidationScenario changedScenario = ColorValidationScenarioMarshaller.Decode(data.Reader, ch, mBrokers);
					// The request buffer is freed as soon as the arguments are decoded, before the
					// listener runs.
					ch.Free(data);
					Instance.ColorValidationScenarioChanged(changedScenario);
					int cSizeMethodParams = 0;
					// Listener methods return nothing, so the reply holds zero bytes.
					bRet = ch.Allocate(cSizeMethodParams);
					break;
				}
				case FunctionID.COLORVALIDATIONLISTENER_COLOR_VALIDATION_SCENARIO_ADDED : {
					ColorValidationScenario addedScenario = ColorValidationScenarioMarshaller.Decode(data.Reader, ch, mBrokers);
					ch.Free(data);
					Instance.ColorValidationScenarioAdded(addedScenario);
					int cSizeMethodParams = 0;
					bRet = ch.Allocate(cSizeMethodParams);
					break;
				}
				case FunctionID.COLORVALIDATIONLISTENER_COLOR_VALIDATION_SCENARIOS_REMOVED : {
					List<int> ids = ColorValidationScenarioIdsMarshaller.Decode(data.Reader, ch, mBrokers);
					ch.Free(data);
					Instance.ColorValidationScenariosRemoved(ids);
					int cSizeMethodParams = 0;
					bRet = ch.Allocate(cSizeMethodParams);
					break;
				}
				// Unknown function IDs go to Dus.Fatal; if that returns, bRet stays null.
				default: {
					Dus.Fatal("Unsupported method: " + iMethod);
					break;
				}
			}
			
			return bRet;
		}

		public void IncreaseReferenceCount() {
			mReferenceCount++;
		}
		/// <summary>
		/// Example: a count of 3 and an amount of 3 returns 0. An amount of 4 leaves -1 and trips
		/// the assert.
		/// </summary>
		public int DecreaseReferenceCount(int amount) {
			mReferenceCount -= amount;
			Dus.Assert(mReferenceCount >= 0, "Negative reference count");
			return mReferenceCount;
		}
		/// <summary>
		/// Goes through the connection handler rather than calling DecreaseReferenceCount directly,
		/// and passes this stub and the listener interface type.
		/// </summary>
		private void DecreaseReferenceCountLocked(int amount) {
			mConnection.DecreaseStubReferenceCount(this, amount, typeof(IColorValidationListener));
		}
	}
}
