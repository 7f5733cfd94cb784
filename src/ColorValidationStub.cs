/*
 * Serves remote calls on a local IColorValidation. Receive skips the module byte, reads the
 * function ID and switches on it. Each method case decodes its arguments, frees the request and
 * calls Instance. Methods with results size the reply from the result's SizeOf and encode the
 * result into it; void methods answer with a zero-length reply. REMOVE_REF lowers the reference
 * count through the connection handler, passing this stub and the interface type.
 */
using System;
using Ixvera.Proglibs.Dus;
using Ixvera.Proglibs.Ipc2;
using System.Collections.Generic;

namespace Ixvera.IFace.Colori {
/// <internal />
	internal class ColorValidationStub : IStub {
		/// <summary>
		/// The local object that every decoded call is dispatched to; it is fixed at construction.
		/// </summary>
		internal IColorValidation Instance { get; }
		public int Id { get; }
		public object Key { get; }
		private readonly byte mModuleId;
		private readonly ConnectionHandler mConnection;
		private readonly IInterfaceBrokers mBrokers;
		/// <summary>
		/// Starts at 1; DecreaseReferenceCount subtracts the amounts that proxies send with
		/// REMOVE_REF.
		/// </summary>
		private int mReferenceCount = 1;
		internal ColorValidationStub(object key, int id, ConnectionHandler ch, IInterfaceBrokers brokers, IColorValidation instance) {
			mModuleId = ch.GetModuleId("colori");
			Key = key;
			Id = id;
			mConnection = ch;
			mBrokers = brokers;
			Instance = instance;
		}

		/// <summary>
		/// Returns true for any method ID.
		/// </summary>
		public bool LogCall(int methodId) {
			return true;
		}

		public ByteStream Receive(ByteStream data, ConnectionHandler ch) {
			ByteStream bRet = null;

			// The module byte is consumed and its value discarded; the function ID follows it.
			ByteMarshaller.Decode(data.Reader, ch);
			int iMethod = IntMarshaller.Decode(data.Reader, ch);
			FunctionID method = (FunctionID)iMethod;
			switch (method) {
				case FunctionID.COLORVALIDATION__REMOVE_REF : {
					// This is the proxy's whole count, not 1. For example, a proxy whose count was
					// raised twice sends 3.
					int amount = IntMarshaller.Decode(data.Reader, ch);
					DecreaseReferenceCountLocked(amount);
					// REMOVE_REF has no result, so the reply is empty. The request is freed only
					// after the amount has been read.
					bRet = ch.Allocate(0);
					ch.Free(data);
					break;
				}
				case FunctionID.COLORVALIDATION_SUBSCRIBE : {
					string client = StringMarshaller.Decode(data.Reader, ch);
					// Both arguments are decoded before the request is freed, since decoding reads
					// from that buffer.
					IColorValidationListener listener = ColorValidationListenerMarshaller.Decode(data.Reader, ch, mBrokers);
					ch.Free(data);
					// Instance runs after the request buffer is freed, so the buffer is not held
					// during the call.
					Instance.Subscribe(client, listener);
					int cSizeMethodParams = 0;
					bRet = ch.Allocate(cSizeMethodParams);
					break;
				}
				case FunctionID.COLORVALIDATION_UNSUBSCRIBE : {
					IColorValidationListener listener = ColorValidationListenerMarshaller.Decode(data.Reader, ch, mBrokers);
					ch.Free(data);
					Instance.Unsubscribe(listener);
					int cSizeMethodParams = 0;
					bRet = ch.Allocate(cSizeMethodParams);
					break;
				}
				case FunctionID.COLORVALIDATION_GET_COLOR_VALIDATION_SCENARIO : {
					string name = StringMarshaller.Decode(data.Reader, ch);
					ch.Free(data);
					// The result is produced first so its SizeOf can set the exact reply size
					// before Encode writes into it.
					GetColorValidationScenarioResult tempGetColorValidationScenarioResult = Instance.GetColorValidationScenario(name);
					int cSizeMethodParams = 0;
					cSizeMethodParams += GetColorValidationScenarioResultMarshaller.SizeOf(tempGetColorValidationScenarioResult);
					bRet = ch.Allocate(cSizeMethodParams);
					GetColorValidationScenarioResultMarshaller.Encode(bRet.Writer, tempGetColorValidationScenarioResult, ch, mBrokers);
					break;
				}
				case FunctionID.COLORVALIDATION_ADD_COLOR_VALIDATION_SCENARIO : {
					ColorValidationScenario colorValidationScenario = ColorValidationScenarioMarshaller.Decode(data.Reader, ch, mBrokers);
					ch.Free(data);
					AddColorValidationScenarioResult tempAddColorValidationScenarioResult = Instance.AddColorValidationScenario(colorValidationScenario);
					int cSizeMethodParams = 0;
					cSizeMethodParams += AddColorValidationScenarioResultMarshaller.SizeOf(tempAddColorValidationScenarioResult);
					bRet = ch.Allocate(cSizeMethodParams);
					AddColorValidationScenarioResultMarshaller.Encode(bRet.Writer, tempAddColorValidationScenarioResult, ch);
					break;
				}
				case FunctionID.COLORVALIDATION_UPDATE_COLOR_VALIDATION_SCENARIO : {
					ColorValidationScenario colorValidationScenario = ColorValidationScenarioMarshaller.Decode(data.Reader, ch, mBrokers);
					ch.Free(data);
					UpdateColorValidationScenarioResult tempUpdateColorValidationScenarioResult = Instance.UpdateColorValidationScenario(colorValidationScenario);
					int cSizeMethodParams = 0;
					cSizeMethodParams += UpdateColorValidationScenarioResultMarshaller.SizeOf(tempUpdateColorValidationScenarioResult);
					bRet = ch.Allocate(cSizeMethodParams);
					UpdateColorValidationScenarioResultMarshaller.Encode(bRet.Writer, tempUpdateColorValidationScenarioResult, ch);
					break;
				}
				case FunctionID.COLORVALIDATION_REMOVE_COLOR_VALIDATION_SCENARIOS : {
					List<int> ids = ColorValidationScenarioIdsMarshaller.Decode(data.Reader, ch, mBrokers);
					ch.Free(data);
					List<RemoveScenarioResult> tempRemoveScenarioResultList = Instance.RemoveColorValidationScenarios(ids);
					int cSizeMethodParams = 0;
					cSizeMethodParams += RemoveScenarioResultListMarshaller.SizeOf(tempRemoveScenarioResultList);
					bRet = ch.Allocate(cSizeMethodParams);
					RemoveScenarioResultListMarshaller.Encode(bRet.Writer, tempRemoveScenarioResultList, ch, mBrokers);
					break;
				}
				case FunctionID.COLORVALIDATION_GET_COLOR_VALIDATION_CONFIGURATION : {
					// There are no arguments to decode, so the request is freed at once.
					ch.Free(data);
					ColorValidationConfiguration tempColorValidationConfiguration = Instance.GetColorValidationConfiguration();
					int cSizeMethodParams = 0;
					cSizeMethodParams += ColorValidationConfigurationMarshaller.SizeOf(tempColorValidationConfiguration);
					bRet = ch.Allocate(cSizeMethodParams);
					ColorValidationConfigurationMarshaller.Encode(bRet.Writer, tempColorValidationConfiguration, ch, mBrokers);
					break;
				}
				case FunctionID.COLORVALIDATION_UPDATE_COLOR_VALIDATION_CONFIGURATION : {
					ColorValidationConfiguration colorValidationConfiguration = ColorValidationConfigurationMarshaller.Decode(data.Reader, ch, mBrokers);
					ch.Free(data);
					Instance.UpdateColorValidationConfiguration(colorValidationConfiguration);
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
		/// Example: a count of 3 and an amount of 3 returns 0, while an amount of 4 leaves -1 and
		/// trips the assert.
		/// </summary>
		public int DecreaseReferenceCount(int amount) {
			mReferenceCount -= amount;
			Dus.Assert(mReferenceCount >= 0, "Negative reference count");
			return mReferenceCount;
		}
		/// <summary>
		/// Goes through the connection handler instead of calling DecreaseReferenceCount directly,
		/// passing this stub and typeof(IColorValidation).
		/// </summary>
		private void DecreaseReferenceCountLocked(int amount) {
			mConnection.DecreaseStubReferenceCount(this, amount, typeof(IColorValidation));
		}
	}
}
