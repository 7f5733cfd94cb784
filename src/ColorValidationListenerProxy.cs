using System;
using Ixvera.Proglibs.Ipc2;
using Ixvera.Proglibs.Dus;
using System.Collections.Generic;

namespace Ixvera.IFace.Colori {
/// <internal />
	internal class ColorValidationListenerProxy : IColorValidationListener, IProxy {
		private bool mDisposed;
		private ConnectionHandler mConnectionHandler;
		public int StubId { get; }
		private byte mModuleId;
		private readonly IInterfaceBrokers mBrokers;
		/// <summary>
		/// Counts every reference this proxy stands for and starts at 1 for its creation. The whole
		/// count goes out in one REMOVE_REF: created once and raised twice, it sends 3.
		/// </summary>
		private int mReferenceCount = 1;
		
		internal ColorValidationListenerProxy(int stubId, ConnectionHandler connectionHandler, IInterfaceBrokers brokers) {
			this.StubId = stubId;
			this.mConnectionHandler = connectionHandler;
			mBrokers = brokers;
			mModuleId = mConnectionHandler.GetModuleId("colori");
		}

		~ColorValidationListenerProxy() {
			// An exception escaping a finalizer ends the process, so a failure while scheduling
			// the release is dropped.
			try{
				if (!mDisposed) {
					// Run on the thread pool, so the finalizer thread never waits for the peer's reply.
					System.Threading.Tasks.Task.Run(ReleaseReferences);
				}
			}
			catch (Exception) {}
		}

		public void ReleaseReferences() {
			// Only the first call gets past this check, so the finalizer's task and any later call
			// send nothing.
			lock (this) {
				if (mDisposed) return;
				mDisposed = true;
			}
			// Before the count is read: the handler raises a reused proxy's count under its own lock,
			// which RemoveProxy takes, so no reference joins the count after it is sent.
			mConnectionHandler.RemoveProxy(StubId);

			// When disconnected, the peer gets no release, but the proxy has still been removed
			// from the handler.
			if (mConnectionHandler.IsConnected) {
				// 13 bytes: StubId 4, module id 1, function id 4, count 4.
				ByteStream b = mConnectionHandler.Allocate(13);
				IntMarshaller.Encode(b.Writer, StubId, mConnectionHandler);
				ByteMarshaller.Encode(b.Writer, mModuleId, mConnectionHandler);
				IntMarshaller.Encode(b.Writer, (int)FunctionID.COLORVALIDATIONLISTENER__REMOVE_REF, mConnectionHandler);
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

		public void ColorValidationScenarioChanged(ColorValidationScenario changedScenario) {
			// 9-byte header: StubId 4, module id 1, function id 4. The argument's size is added to
			// it.
			int cSizeMethodParams = 8+1;
			cSizeMethodParams += ColorValidationScenarioMarshaller.SizeOf(changedScenario);
			ByteStream b = mConnectionHandler.Allocate(cSizeMethodParams);
			IntMarshaller.Encode(b.Writer, StubId, mConnectionHandler);
			ByteMarshaller.Encode(b.Writer, mModuleId, mConnectionHandler);
			IntMarshaller.Encode(b.Writer, (int)FunctionID.COLORVALIDATIONLISTENER_COLOR_VALIDATION_SCENARIO_CHANGED, mConnectionHandler);
			ColorValidationScenarioMarshaller.Encode(b.Writer, changedScenario, mConnectionHandler, mBrokers);
			ByteStream bRet = mConnectionHandler.Send(b,true);
			mConnectionHandler.Free(bRet);
			GC.KeepAlive(this);	//Just to be sure it's not garbage collected for unsafe input like an enum

		}
		public void ColorValidationScenarioAdded(ColorValidationScenario addedScenario) {
			int cSizeMethodParams = 8+1;
			cSizeMethodParams += ColorValidationScenarioMarshaller.SizeOf(addedScenario);
			ByteStream b = mConnectionHandler.Allocate(cSizeMethodParams);
			IntMarshaller.Encode(b.Writer, StubId, mConnectionHandler);
			ByteMarshaller.Encode(b.Writer, mModuleId, mConnectionHandler);
			IntMarshaller.Encode(b.Writer, (int)FunctionID.COLORVALIDATIONLISTENER_COLOR_VALIDATION_SCENARIO_ADDED, mConnectionHandler);
			ColorValidationScenarioMarshaller.Encode(b.Writer, addedScenario, mConnectionHandler, mBrokers);
			ByteStream bRet = mConnectionHandler.Send(b,true);
			mConnectionHandler.Free(bRet);
			GC.KeepAlive(this);	//Just to be sure it's not garbage collected for unsafe input like an enum

		}
		public void ColorValidationScenariosRemoved(List<int> ids) {
			int cSizeMethodParams = 8+1;
			cSizeMethodParams += ColorValidationScenarioIdsMarshaller.SizeOf(ids);
			ByteStream b = mConnectionHandler.Allocate(cSizeMethodParams);
			IntMarshaller.Encode(b.Writer, StubId, mConnectionHandler);
			ByteMarshaller.Encode(b.Writer, mModuleId, mConnectionHandler);
			IntMarshaller.Encode(b.Writer, (int)FunctionID.COLORVALIDATIONLISTENER_COLOR_VALIDATION_SCENARIOS_REMOVED, mConnectionHandler);
			ColorValidationScenarioIdsMarshaller.Encode(b.Writer, ids, mConnectionHandler, mBrokers);
			ByteStream bRet = mConnectionHandler.Send(b,true);
			mConnectionHandler.Free(bRet);
			GC.KeepAlive(this);	//Just to be sure it's not garbage collected for unsafe input like an enum

		}
	}
}
