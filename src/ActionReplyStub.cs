/*
 * Receives the calls a peer makes on an IActionReply proxy and runs them on the local instance it
 * wraps. Receive reads the module byte and function id. It then either lowers the reference count
 * by the amount the proxy sends or passes ActionCompleted on, and answers each with an empty
 * buffer.
 */
using System;
using Ixvera.Proglibs.Dus;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori {
/// <internal />
	internal class ActionReplyStub : IStub {
		internal IActionReply Instance { get; }
		public int Id { get; }
		public object Key { get; }
		private readonly byte mModuleId;
		private readonly ConnectionHandler mConnection;
		private readonly IInterfaceBrokers mBrokers;
		private int mReferenceCount = 1;
		internal ActionReplyStub(object key, int id, ConnectionHandler ch, IInterfaceBrokers brokers, IActionReply instance) {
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

			// The module byte is read only to move past it.
			ByteMarshaller.Decode(data.Reader, ch);
			int iMethod = IntMarshaller.Decode(data.Reader, ch);
			FunctionID method = (FunctionID)iMethod;
			switch (method) {
				case FunctionID.ACTIONREPLY__REMOVE_REF : {
					int amount = IntMarshaller.Decode(data.Reader, ch);
					DecreaseReferenceCountLocked(amount);
					bRet = ch.Allocate(0);
					ch.Free(data);
					break;
				}
				case FunctionID.ACTIONREPLY_ACTION_COMPLETED : {
					bool result = BoolMarshaller.Decode(data.Reader, ch);
					// The request buffer is freed before the local callback runs, so it is not
					// held while that code executes.
					ch.Free(data);
					Instance.ActionCompleted(result);
					bRet = ch.Allocate(0);
					break;
				}
				default: {
					// An unknown function id goes to Dus.Fatal, and no reply buffer is made.
					Dus.Fatal("Unsupported method: " + iMethod);
					break;
				}
			}

			return bRet;
		}

		public void IncreaseReferenceCount() {
			mReferenceCount++;
		}
		public int DecreaseReferenceCount(int amount) {
			mReferenceCount -= amount;
			Dus.Assert(mReferenceCount >= 0, "Negative reference count");
			return mReferenceCount;
		}
		private void DecreaseReferenceCountLocked(int amount) {
			mConnection.DecreaseStubReferenceCount(this, amount, typeof(IActionReply));
		}
	}
}
