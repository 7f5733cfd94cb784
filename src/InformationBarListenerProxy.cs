/*
 * Represents a client's information bar listener on the far side of the connection. Each listener
 * method writes a header of stub id, module id byte and function id, appends its marshalled
 * argument, sends the buffer and frees the reply unread. The proxy counts how often it has been
 * handed out. ReleaseReferences, called directly or scheduled by the finalizer, unregisters the
 * proxy and then sends that count in one remove-reference message so the stub can drop all of them
 * together.
 */
using System;
using System.Collections.Generic;
using Ixvera.Proglibs.Dus;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori {
	internal class InformationBarListenerProxy : IInformationBarListener, IProxy
	{
		/// <summary>
		/// Starts at 1 for the reference that created the proxy. Each reuse adds one, and
		/// ReleaseReferences sends the total.
		/// </summary>
		int mReferenceCount = 1;
		public int StubId { get; }
		bool mDisposed = false;
		ConnectionHandler mConnectionHandler;
		IInterfaceBrokers mBrokers;
		/// <summary>
		/// Resolved once for the "colori" module and written after the stub id in every outgoing
		/// message.
		/// </summary>
		byte mModuleId;

		internal InformationBarListenerProxy(int stubId, ConnectionHandler connectionHandler, IInterfaceBrokers brokers)
		{
			StubId = stubId;
			mConnectionHandler = connectionHandler;
			mBrokers = brokers;
			mModuleId = mConnectionHandler.GetModuleId("colori");
		}

		~InformationBarListenerProxy()
		{
			try
			{
				// Run on the thread pool, so the finalizer thread never waits for the peer's reply.
				if (!mDisposed) System.Threading.Tasks.Task.Run(ReleaseReferences);
			}
			catch (Exception) {}
		}

		public void ReleaseReferences()
		{
			lock (this)
			{
				// The flag is tested and set under the lock, so only the first caller goes on to
				// release, even if an explicit call races the finalizer's task.
				if (mDisposed) return;
				mDisposed = true;
			}
			// Unregistered even when disconnected so a released proxy is never reused.
			// Before the count is read: the handler raises a reused proxy's count under its own lock,
			// which RemoveProxy takes, so no reference joins the count after it is sent.
			mConnectionHandler.RemoveProxy(this.StubId);

			if (mConnectionHandler.IsConnected)
			{
				// Header of int stub id, byte module id and int function id, plus one int for the
				// reference count.
				ByteStream buffer = mConnectionHandler.Allocate((((((IntMarshaller.minSize + ByteMarshaller.minSize) + IntMarshaller.minSize) + IntMarshaller.minSize))));
				IntMarshaller.Encode(buffer.Writer, StubId, mConnectionHandler);
				ByteMarshaller.Encode(buffer.Writer, mModuleId, mConnectionHandler);
				IntMarshaller.Encode(buffer.Writer, (int) FunctionID.INFORMATIONBARLISTENER__REMOVE_REF, mConnectionHandler);

				// Example: a proxy handed out three times has a count of 3, and this one message
				// tells the stub to drop all three.
				IntMarshaller.Encode(buffer.Writer, mReferenceCount, mConnectionHandler);
				ByteStream returnedMessage = mConnectionHandler.Send(buffer, true);
				mConnectionHandler.Free(returnedMessage);
			}
		}

		public void IncreaseReferenceCount()
		{
			lock (this) mReferenceCount++;
		}

		public void InformationBarChanged(InformationBar changedBar)
		{
			// The same three-field header as every call, before the argument's encoded size is
			// added.
			int bufferSize = IntMarshaller.minSize + ByteMarshaller.minSize + IntMarshaller.minSize;
			bufferSize += InformationBarMarshaller.SizeOf(changedBar);

			ByteStream buffer = mConnectionHandler.Allocate(bufferSize);

			IntMarshaller.Encode(buffer.Writer, StubId, mConnectionHandler);
			ByteMarshaller.Encode(buffer.Writer, mModuleId, mConnectionHandler);
			IntMarshaller.Encode(buffer.Writer, (int) FunctionID.INFORMATIONBARLISTENER_INFORMATION_BAR_CHANGED, mConnectionHandler);

			InformationBarMarshaller.Encode(buffer.Writer, changedBar, mConnectionHandler, mBrokers);
			// The listener methods return nothing, so the reply is not read and is only freed.
			ByteStream ch = mConnectionHandler.Send(buffer, true);
			mConnectionHandler.Free(ch);

			// Keeps the proxy reachable until Send returns, so its finalizer cannot schedule a
			// release while the call is still in flight.
			GC.KeepAlive(this);
		}
		
		public void InformationBarsAdded(List<InformationBar> addedBars)
		{
			int bufferSize = IntMarshaller.minSize + ByteMarshaller.minSize + IntMarshaller.minSize;
			bufferSize += InformationBarListMarshaller.SizeOf(addedBars);

			ByteStream buffer = mConnectionHandler.Allocate(bufferSize);

			IntMarshaller.Encode(buffer.Writer, StubId, mConnectionHandler);
			ByteMarshaller.Encode(buffer.Writer, mModuleId, mConnectionHandler);
			IntMarshaller.Encode(buffer.Writer, (int) FunctionID.INFORMATIONBARLISTENER_INFORMATION_BARS_ADDED, mConnectionHandler);

			InformationBarListMarshaller.Encode(buffer.Writer, addedBars, mConnectionHandler, mBrokers);
			ByteStream ch = mConnectionHandler.Send(buffer, true);
			mConnectionHandler.Free(ch);

			GC.KeepAlive(this);
		}
		
		public void InformationBarsRemoved(List<InformationBar> removedBars)
		{
			int bufferSize = IntMarshaller.minSize + ByteMarshaller.minSize + IntMarshaller.minSize;
			bufferSize += InformationBarListMarshaller.SizeOf(removedBars);

			ByteStream buffer = mConnectionHandler.Allocate(bufferSize);

			IntMarshaller.Encode(buffer.Writer, StubId, mConnectionHandler);
			ByteMarshaller.Encode(buffer.Writer, mModuleId, mConnectionHandler);
			IntMarshaller.Encode(buffer.Writer, (int) FunctionID.INFORMATIONBARLISTENER_INFORMATION_BARS_REMOVED, mConnectionHandler);

			InformationBarListMarshaller.Encode(buffer.Writer, removedBars, mConnectionHandler, mBrokers);
			ByteStream ch = mConnectionHandler.Send(buffer, true);
			mConnectionHandler.Free(ch);

			GC.KeepAlive(this);
		}
		
	}
}
