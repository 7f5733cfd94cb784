/*
 * Forwards IColorValidation calls across the connection to the stub named by StubId. Each method
 * sizes a buffer and writes the stub ID, the module byte, the function ID and then the arguments,
 * and sends it. Methods with results assert that a reply arrived, decode it and then free it; void
 * methods free the reply unread. ReleaseReferences can be called directly or scheduled from the
 * finalizer. It removes the proxy from the handler and sends REMOVE_REF with the number of
 * references this proxy has built up, so the stub drops them all in one step.
 */
using System;
using Ixvera.Proglibs.Ipc2;
using Ixvera.Proglibs.Dus;
using System.Collections.Generic;

namespace Ixvera.IFace.Colori {
/// <internal />
	internal class ColorValidationProxy : IColorValidation, IProxy {
		/// <summary>
		/// Set once, under the lock in ReleaseReferences; the finalizer schedules no release once
		/// it is set.
		/// </summary>
		private bool mDisposed;
		private ConnectionHandler mConnectionHandler;
		public int StubId { get; }
		private byte mModuleId;
		private readonly IInterfaceBrokers mBrokers;
		/// <summary>
		/// Starts at 1 and grows by one on each IncreaseReferenceCount. ReleaseReferences sends the
		/// whole value, so a count raised twice goes out as 3.
		/// </summary>
		private int mReferenceCount = 1;
		
		internal ColorValidationProxy(int stubId, ConnectionHandler connectionHandler, IInterfaceBrokers brokers) {
			this.StubId = stubId;
			this.mConnectionHandler = connectionHandler;
			mBrokers = brokers;
			// Looked up once here and written after the stub ID in every outgoing message,
			// including REMOVE_REF.
			mModuleId = mConnectionHandler.GetModuleId("colori");
		}

		/// <summary>
		/// Schedules a release only when none has happened yet. Any exception is swallowed, because
		/// an exception escaping a finalizer would end the process.
		/// </summary>
		~ColorValidationProxy() {
			try{
				if (!mDisposed) {
					// Run on the thread pool, so the finalizer thread never waits for the peer's reply.
					System.Threading.Tasks.Task.Run(ReleaseReferences);
				}
			}
			catch (Exception) {}
		}

		public void ReleaseReferences() {
			// The check and the set share one lock. So a second call, such as the finalizer's task
			// after an explicit release, returns at once instead of sending REMOVE_REF again.
			lock (this) {
				if (mDisposed) return;
				mDisposed = true;
			}
			// Before the count is read: the handler raises a reused proxy's count under its own lock,
			// which RemoveProxy takes, so no reference joins the count after it is sent.
			mConnectionHandler.RemoveProxy(StubId);

			// While disconnected no message is sent, but the proxy has already been removed from
			// the handler above.
			if (mConnectionHandler.IsConnected) {
				// 13 bytes hold the stub ID, module byte, function ID and reference count: 4 + 1 +
				// 4 + 4.
				ByteStream b = mConnectionHandler.Allocate(13);
				IntMarshaller.Encode(b.Writer, StubId, mConnectionHandler);
				ByteMarshaller.Encode(b.Writer, mModuleId, mConnectionHandler);
				IntMarshaller.Encode(b.Writer, (int)FunctionID.COLORVALIDATION__REMOVE_REF, mConnectionHandler);
				// The full count goes out so the stub can subtract every reference this proxy held
				// in one step.
				IntMarshaller.Encode(b.Writer, mReferenceCount, mConnectionHandler);
				ByteStream bRet = mConnectionHandler.Send(b,true);
				mConnectionHandler.Free(bRet);
			}
		}
		public void IncreaseReferenceCount() {
			lock (this) {
				mReferenceCount++;
			}
		}

		public void Subscribe(string client, IColorValidationListener listener) {
			// 8+1 is the fixed header: the stub ID and function ID as ints, plus the module byte.
			// The argument sizes are added to it.
			int cSizeMethodParams = 8+1;
			cSizeMethodParams += StringMarshaller.SizeOf(client);
			cSizeMethodParams += ColorValidationListenerMarshaller.SizeOf(listener);
			ByteStream b = mConnectionHandler.Allocate(cSizeMethodParams);
			IntMarshaller.Encode(b.Writer, StubId, mConnectionHandler);
			ByteMarshaller.Encode(b.Writer, mModuleId, mConnectionHandler);
			IntMarshaller.Encode(b.Writer, (int)FunctionID.COLORVALIDATION_SUBSCRIBE, mConnectionHandler);
			StringMarshaller.Encode(b.Writer, client, mConnectionHandler);
			ColorValidationListenerMarshaller.Encode(b.Writer, listener, mConnectionHandler, mBrokers);
			ByteStream bRet = mConnectionHandler.Send(b,true);
			// Subscribe has no result, so the reply buffer is released without being read.
			mConnectionHandler.Free(bRet);
			// listener is not used after encoding, so without this it could be collected while
			// Send waits. If it is a ColorValidationListenerProxy, its finalizer could then
			// release its references before the call completes.
			GC.KeepAlive(listener);
			// Keeping this proxy reachable until the reply is handled stops its finalizer from
			// sending REMOVE_REF while the call is still open.
			GC.KeepAlive(this);	//Just to be sure it's not garbage collected for unsafe input like an enum

		}
		public void Unsubscribe(IColorValidationListener listener) {
			int cSizeMethodParams = 8+1;
			cSizeMethodParams += ColorValidationListenerMarshaller.SizeOf(listener);
			ByteStream b = mConnectionHandler.Allocate(cSizeMethodParams);
			IntMarshaller.Encode(b.Writer, StubId, mConnectionHandler);
			ByteMarshaller.Encode(b.Writer, mModuleId, mConnectionHandler);
			IntMarshaller.Encode(b.Writer, (int)FunctionID.COLORVALIDATION_UNSUBSCRIBE, mConnectionHandler);
			ColorValidationListenerMarshaller.Encode(b.Writer, listener, mConnectionHandler, mBrokers);
			ByteStream bRet = mConnectionHandler.Send(b,true);
			mConnectionHandler.Free(bRet);
			// Same reason as in Subscribe: the listener must stay reachable until the peer has
			// answered.
			GC.KeepAlive(listener);
			GC.KeepAlive(this);	//Just to be sure it's not garbage collected for unsafe input like an enum

		}
		public GetColorValidationScenarioResult GetColorValidationScenario(string name) {
			int cSizeMethodParams = 8+1;
			cSizeMethodParams += StringMarshaller.SizeOf(name);
			ByteStream b = mConnectionHandler.Allocate(cSizeMethodParams);
			IntMarshaller.Encode(b.Writer, StubId, mConnectionHandler);
			ByteMarshaller.Encode(b.Writer, mModuleId, mConnectionHandler);
			IntMarshaller.Encode(b.Writer, (int)FunctionID.COLORVALIDATION_GET_COLOR_VALIDATION_SCENARIO, mConnectionHandler);
			StringMarshaller.Encode(b.Writer, name, mConnectionHandler);
			ByteStream bRet = mConnectionHandler.Send(b,true);
			// A null reply means the connection was lost. This method must return a value, so that
			// case is asserted before decoding.
			Dus.Assert(bRet != null, "The connection was lost unexpectedly during method call but 'ColorValidation.GetColorValidationScenario' has a return value or out params!");
			// The result is decoded from the reply before Free gives the buffer back.
			GetColorValidationScenarioResult ret = GetColorValidationScenarioResultMarshaller.Decode(bRet.Reader, mConnectionHandler, mBrokers);
			mConnectionHandler.Free(bRet);
			GC.KeepAlive(this);	//Just to be sure it's not garbage collected for unsafe input like an enum
			return ret;
		}
		public AddColorValidationScenarioResult AddColorValidationScenario(ColorValidationScenario colorValidationScenario) {
			int cSizeMethodParams = 8+1;
			cSizeMethodParams += ColorValidationScenarioMarshaller.SizeOf(colorValidationScenario);
			ByteStream b = mConnectionHandler.Allocate(cSizeMethodParams);
			IntMarshaller.Encode(b.Writer, StubId, mConnectionHandler);
			ByteMarshaller.Encode(b.Writer, mModuleId, mConnectionHandler);
			IntMarshaller.Encode(b.Writer, (int)FunctionID.COLORVALIDATION_ADD_COLOR_VALIDATION_SCENARIO, mConnectionHandler);
			ColorValidationScenarioMarshaller.Encode(b.Writer, colorValidationScenario, mConnectionHandler, mBrokers);
			ByteStream bRet = mConnectionHandler.Send(b,true);
			Dus.Assert(bRet != null, "The connection was lost unexpectedly during method call but 'ColorValidation.AddColorValidationScenario' has a return value or out params!");
			// This result decoder takes no brokers, unlike the scenario, list and configuration
			// decoders in this class.
			AddColorValidationScenarioResult ret = AddColorValidationScenarioResultMarshaller.Decode(bRet.Reader, mConnectionHandler);
			mConnectionHandler.Free(bRet);
			GC.KeepAlive(this);	//Just to be sure it's not garbage collected for unsafe input like an enum
			return ret;
		}
		public UpdateColorValidationScenarioResult UpdateColorValidationScenario(ColorValidationScenario colorValidationScenario) {
			int cSizeMethodParams = 8+1;
			cSizeMethodParams += ColorValidationScenarioMarshaller.SizeOf(colorValidationScenario);
			ByteStream b = mConnectionHandler.Allocate(cSizeMethodParams);
			IntMarshaller.Encode(b.Writer, StubId, mConnectionHandler);
			ByteMarshaller.Encode(b.Writer, mModuleId, mConnectionHandler);
			IntMarshaller.Encode(b.Writer, (int)FunctionID.COLORVALIDATION_UPDATE_COLOR_VALIDATION_SCENARIO, mConnectionHandler);
			ColorValidationScenarioMarshaller.Encode(b.Writer, colorValidationScenario, mConnectionHandler, mBrokers);
			ByteStream bRet = mConnectionHandler.Send(b,true);
			Dus.Assert(bRet != null, "The connection was lost unexpectedly during method call but 'ColorValidation.UpdateColorValidationScenario' has a return value or out params!");
			UpdateColorValidationScenarioResult ret = UpdateColorValidationScenarioResultMarshaller.Decode(bRet.Reader, mConnectionHandler);
			mConnectionHandler.Free(bRet);
			GC.KeepAlive(this);	//Just to be sure it's not garbage collected for unsafe input like an enum
			return ret;
		}
		public List<RemoveScenarioResult> RemoveColorValidationScenarios(List<int> ids) {
			int cSizeMethodParams = 8+1;
			// ColorValidationScenarioIdsMarshaller.SizeOf adds the size of the ID list to the
			// 9-byte header, so the buffer fits the list that Encode writes below.
			cSizeMethodParams += ColorValidationScenarioIdsMarshaller.SizeOf(ids);
			ByteStream b = mConnectionHandler.Allocate(cSizeMethodParams);
			IntMarshaller.Encode(b.Writer, StubId, mConnectionHandler);
			ByteMarshaller.Encode(b.Writer, mModuleId, mConnectionHandler);
			IntMarshaller.Encode(b.Writer, (int)FunctionID.COLORVALIDATION_REMOVE_COLOR_VALIDATION_SCENARIOS, mConnectionHandler);
			ColorValidationScenarioIdsMarshaller.Encode(b.Writer, ids, mConnectionHandler, mBrokers);
			ByteStream bRet = mConnectionHandler.Send(b,true);
			Dus.Assert(bRet != null, "The connection was lost unexpectedly during method call but 'ColorValidation.RemoveColorValidationScenarios' has a return value or out params!");
			// One RemoveScenarioResult list is decoded from the reply.
			List<RemoveScenarioResult> ret = RemoveScenarioResultListMarshaller.Decode(bRet.Reader, mConnectionHandler, mBrokers);
			mConnectionHandler.Free(bRet);
			GC.KeepAlive(this);	//Just to be sure it's not garbage collected for unsafe input like an enum
			return ret;
		}
		public ColorValidationConfiguration GetColorValidationConfiguration() {
			// There are no arguments, so the buffer holds only the 9-byte header.
			int cSizeMethodParams = 8+1;
			ByteStream b = mConnectionHandler.Allocate(cSizeMethodParams);
			IntMarshaller.Encode(b.Writer, StubId, mConnectionHandler);
			ByteMarshaller.Encode(b.Writer, mModuleId, mConnectionHandler);
			IntMarshaller.Encode(b.Writer, (int)FunctionID.COLORVALIDATION_GET_COLOR_VALIDATION_CONFIGURATION, mConnectionHandler);
			ByteStream bRet = mConnectionHandler.Send(b,true);
			Dus.Assert(bRet != null, "The connection was lost unexpectedly during method call but 'ColorValidation.GetColorValidationConfiguration' has a return value or out params!");
			ColorValidationConfiguration ret = ColorValidationConfigurationMarshaller.Decode(bRet.Reader, mConnectionHandler, mBrokers);
			mConnectionHandler.Free(bRet);
			GC.KeepAlive(this);	//Just to be sure it's not garbage collected for unsafe input like an enum
			return ret;
		}
		public void UpdateColorValidationConfiguration(ColorValidationConfiguration colorValidationConfiguration) {
			int cSizeMethodParams = 8+1;
			cSizeMethodParams += ColorValidationConfigurationMarshaller.SizeOf(colorValidationConfiguration);
			ByteStream b = mConnectionHandler.Allocate(cSizeMethodParams);
			IntMarshaller.Encode(b.Writer, StubId, mConnectionHandler);
			ByteMarshaller.Encode(b.Writer, mModuleId, mConnectionHandler);
			IntMarshaller.Encode(b.Writer, (int)FunctionID.COLORVALIDATION_UPDATE_COLOR_VALIDATION_CONFIGURATION, mConnectionHandler);
			ColorValidationConfigurationMarshaller.Encode(b.Writer, colorValidationConfiguration, mConnectionHandler, mBrokers);
			ByteStream bRet = mConnectionHandler.Send(b,true);
			// This is a void call, so the reply is released unread, with no null check.
			mConnectionHandler.Free(bRet);
			GC.KeepAlive(this);	//Just to be sure it's not garbage collected for unsafe input like an enum

		}
	}
}
