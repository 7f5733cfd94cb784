using System;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori {
/// <internal />
	internal class ActionReplyProxy : IActionReply, IProxy {
		private bool mDisposed;
		private ConnectionHandler mConnectionHandler;
		public int StubId { get; }
		private byte mModuleId;
		private readonly IInterfaceBrokers mBrokers;
		private int mReferenceCount = 1;

		internal ActionReplyProxy(int stubId, ConnectionHandler connectionHandler, IInterfaceBrokers brokers) {
			this.StubId = stubId;
			this.mConnectionHandler = connectionHandler;
			mBrokers = brokers;
			mModuleId = mConnectionHandler.GetModuleId("colori");
		}

		~ActionReplyProxy() {
			try{
				if (!mDisposed) {
					// Run on the thread pool, so the finalizer thread never waits for the peer's reply.
					System.Threading.Tasks.Task.Run(ReleaseReferences);
				}
			}
			catch (Exception) {}
		}

		public void ReleaseReferences() {
			lock (this) {
				if (mDisposed) return;
				mDisposed = true;
			}
			// Before the count is read: the handler raises a reused proxy's count under its own lock,
			// which RemoveProxy takes, so no reference joins the count after it is sent.
			mConnectionHandler.RemoveProxy(StubId);

			if (mConnectionHandler.IsConnected) {
				ByteStream b = mConnectionHandler.Allocate(13);
				IntMarshaller.Encode(b.Writer, StubId, mConnectionHandler);
				ByteMarshaller.Encode(b.Writer, mModuleId, mConnectionHandler);
				IntMarshaller.Encode(b.Writer, (int)FunctionID.ACTIONREPLY__REMOVE_REF, mConnectionHandler);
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

		public void ActionCompleted(bool result) {
			int cSizeMethodParams = 8+1;
			cSizeMethodParams += BoolMarshaller.SizeOf(result);
			ByteStream b = mConnectionHandler.Allocate(cSizeMethodParams);
			IntMarshaller.Encode(b.Writer, StubId, mConnectionHandler);
			ByteMarshaller.Encode(b.Writer, mModuleId, mConnectionHandler);
			IntMarshaller.Encode(b.Writer, (int)FunctionID.ACTIONREPLY_ACTION_COMPLETED, mConnectionHandler);
			BoolMarshaller.Encode(b.Writer, result, mConnectionHandler);
			ByteStream bRet = mConnectionHandler.Send(b,true);
			mConnectionHandler.Free(bRet);
			GC.KeepAlive(this);
		}
	}
}
