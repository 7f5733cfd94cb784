/*
 * Proxy for a remote information bars object. Each call writes a header of stub id, module id byte
 * and function id, appends the marshalled arguments and sends the buffer through the connection
 * handler. For methods with results, it decodes the result from the reply and then frees the
 * reply. Subscribe and Unsubscribe pass a listener, which the listener marshaller writes as a stub
 * id so the remote side can call back. Reuses add to a count that ReleaseReferences sends in a
 * single REMOVE_REF message after unregistering the proxy.
 */
using System;
using System.Collections.Generic;
using Ixvera.Proglibs.Dus;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori {
	internal class InformationBarsProxy : IInformationBars, IProxy
	{
		/// <summary>
		/// Starts at 1 for the reference that created the proxy. IncreaseReferenceCount adds one
		/// per reuse, and ReleaseReferences sends the total.
		/// </summary>
		int mReferenceCount = 1;
		public int StubId { get; }
		/// <summary>
		/// Set once by ReleaseReferences. The finalizer schedules no release when it is already
		/// set.
		/// </summary>
		bool mDisposed = false;
		ConnectionHandler mConnectionHandler;
		IInterfaceBrokers mBrokers;
		byte mModuleId;

		internal InformationBarsProxy(int stubId, ConnectionHandler connectionHandler, IInterfaceBrokers brokers)
		{
			StubId = stubId;
			mConnectionHandler = connectionHandler;
			mBrokers = brokers;
			// Resolved once for the "colori" module and written after the stub id in each outgoing
			// message.
			mModuleId = mConnectionHandler.GetModuleId("colori");
		}

		~InformationBarsProxy()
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
				// The flag is tested and set under the lock, so only the first caller continues to
				// the release.
				if (mDisposed) return;
				mDisposed = true;
			}
			// Runs even when disconnected, so the handler never hands out a proxy that has already
			// been released.
			// Before the count is read: the handler raises a reused proxy's count under its own lock,
			// which RemoveProxy takes, so no reference joins the count after it is sent.
			mConnectionHandler.RemoveProxy(this.StubId);

			// With the connection gone there is nobody to notify, but the proxy is still
			// unregistered locally above.
			if (mConnectionHandler.IsConnected)
			{
				// Header of int, byte and int, plus one int carrying the reference count.
				ByteStream buffer = mConnectionHandler.Allocate((((((IntMarshaller.minSize + ByteMarshaller.minSize) + IntMarshaller.minSize) + IntMarshaller.minSize))));
				IntMarshaller.Encode(buffer.Writer, StubId, mConnectionHandler);
				ByteMarshaller.Encode(buffer.Writer, mModuleId, mConnectionHandler);
				IntMarshaller.Encode(buffer.Writer, (int) FunctionID.INFORMATIONBARS__REMOVE_REF, mConnectionHandler);

				// Example: after two reuses the count is 3, and the stub drops all 3 references
				// from this one message.
				IntMarshaller.Encode(buffer.Writer, mReferenceCount, mConnectionHandler);
				ByteStream returnedMessage = mConnectionHandler.Send(buffer, true);
				mConnectionHandler.Free(returnedMessage);
			}
		}

		public void IncreaseReferenceCount()
		{
			// Uses the same lock that guards the disposal flag.
			lock (this) mReferenceCount++;
		}

		public GetInformationBarResult GetInformationBar(String informationBarName)
		{
			int bufferSize = IntMarshaller.minSize + ByteMarshaller.minSize + IntMarshaller.minSize;
			bufferSize += Ixvera.Proglibs.Ipc2.StringMarshaller.SizeOf(informationBarName);

			ByteStream buffer = mConnectionHandler.Allocate(bufferSize);

			IntMarshaller.Encode(buffer.Writer, StubId, mConnectionHandler);
			ByteMarshaller.Encode(buffer.Writer, mModuleId, mConnectionHandler);
			IntMarshaller.Encode(buffer.Writer, (int) FunctionID.INFORMATIONBARS_GET_INFORMATION_BAR, mConnectionHandler);

			Ixvera.Proglibs.Ipc2.StringMarshaller.Encode(buffer.Writer, informationBarName, mConnectionHandler);
			ByteStream ch = mConnectionHandler.Send(buffer, true);
			// A null reply means the connection dropped. A method that must return a value cannot
			// go on, so the assert stops it here.
			Dus.Assert((ch != null), "The connection was lost unexpectedly during method call but 'InformationBars.GetInformationBar' has a return value or out params!");
			// The result is decoded from the reply's reader before the reply is handed back to
			// Free.
			GetInformationBarResult returnValue = GetInformationBarResultMarshaller.Decode(ch.Reader, mConnectionHandler, mBrokers);
			mConnectionHandler.Free(ch);

			// Keeps the proxy alive until the reply has been read, so its finalizer cannot release
			// the remote reference in the middle of the call.
			GC.KeepAlive(this);
			return returnValue;
		}
		
		public AddBarResult AddInformationBar(InformationBar informationBar)
		{
			int bufferSize = IntMarshaller.minSize + ByteMarshaller.minSize + IntMarshaller.minSize;
			// The bar's encoded size from its marshaller is added to the fixed header.
			bufferSize += InformationBarMarshaller.SizeOf(informationBar);

			ByteStream buffer = mConnectionHandler.Allocate(bufferSize);

			IntMarshaller.Encode(buffer.Writer, StubId, mConnectionHandler);
			ByteMarshaller.Encode(buffer.Writer, mModuleId, mConnectionHandler);
			IntMarshaller.Encode(buffer.Writer, (int) FunctionID.INFORMATIONBARS_ADD_INFORMATION_BAR, mConnectionHandler);

			InformationBarMarshaller.Encode(buffer.Writer, informationBar, mConnectionHandler, mBrokers);
			ByteStream ch = mConnectionHandler.Send(buffer, true);
			Dus.Assert((ch != null), "The connection was lost unexpectedly during method call but 'InformationBars.AddInformationBar' has a return value or out params!");
			AddBarResult returnValue = AddBarResultMarshaller.Decode(ch.Reader, mConnectionHandler, mBrokers);
			mConnectionHandler.Free(ch);

			GC.KeepAlive(this);
			return returnValue;
		}
		
		public BarResultType UpdateInformationBar(InformationBar informationBar)
		{
			int bufferSize = IntMarshaller.minSize + ByteMarshaller.minSize + IntMarshaller.minSize;
			bufferSize += InformationBarMarshaller.SizeOf(informationBar);

			ByteStream buffer = mConnectionHandler.Allocate(bufferSize);

			IntMarshaller.Encode(buffer.Writer, StubId, mConnectionHandler);
			ByteMarshaller.Encode(buffer.Writer, mModuleId, mConnectionHandler);
			IntMarshaller.Encode(buffer.Writer, (int) FunctionID.INFORMATIONBARS_UPDATE_INFORMATION_BAR, mConnectionHandler);

			InformationBarMarshaller.Encode(buffer.Writer, informationBar, mConnectionHandler, mBrokers);
			ByteStream ch = mConnectionHandler.Send(buffer, true);
			Dus.Assert((ch != null), "The connection was lost unexpectedly during method call but 'InformationBars.UpdateInformationBar' has a return value or out params!");
			// The result enum's marshaller takes no brokers, unlike the other result marshallers
			// here.
			BarResultType returnValue = BarResultTypeMarshaller.Decode(ch.Reader, mConnectionHandler);
			mConnectionHandler.Free(ch);

			GC.KeepAlive(this);
			return returnValue;
		}
		
		public List<BarResultType> RemoveInformationBars(List<int> barsToRemove)
		{
			int bufferSize = IntMarshaller.minSize + ByteMarshaller.minSize + IntMarshaller.minSize;
			// The id list is sized by its own marshaller. The reply is decoded as a list of result
			// values.
			bufferSize += BarIdListMarshaller.SizeOf(barsToRemove);

			ByteStream buffer = mConnectionHandler.Allocate(bufferSize);

			IntMarshaller.Encode(buffer.Writer, StubId, mConnectionHandler);
			ByteMarshaller.Encode(buffer.Writer, mModuleId, mConnectionHandler);
			IntMarshaller.Encode(buffer.Writer, (int) FunctionID.INFORMATIONBARS_REMOVE_INFORMATION_BARS, mConnectionHandler);

			BarIdListMarshaller.Encode(buffer.Writer, barsToRemove, mConnectionHandler, mBrokers);
			ByteStream ch = mConnectionHandler.Send(buffer, true);
			Dus.Assert((ch != null), "The connection was lost unexpectedly during method call but 'InformationBars.RemoveInformationBars' has a return value or out params!");
			List<BarResultType> returnValue = BarResultTypeListMarshaller.Decode(ch.Reader, mConnectionHandler, mBrokers);
			mConnectionHandler.Free(ch);

			GC.KeepAlive(this);
			return returnValue;
		}
		
		public void Subscribe(IInformationBarListener listener)
		{
			int bufferSize = IntMarshaller.minSize + ByteMarshaller.minSize + IntMarshaller.minSize;
			bufferSize += InformationBarListenerMarshaller.SizeOf(listener);

			ByteStream buffer = mConnectionHandler.Allocate(bufferSize);

			IntMarshaller.Encode(buffer.Writer, StubId, mConnectionHandler);
			ByteMarshaller.Encode(buffer.Writer, mModuleId, mConnectionHandler);
			IntMarshaller.Encode(buffer.Writer, (int) FunctionID.INFORMATIONBARS_SUBSCRIBE, mConnectionHandler);

			// The listener is written as a stub id. On the client side this registers a stub for
			// it, so the remote object can call the listener back.
			InformationBarListenerMarshaller.Encode(buffer.Writer, listener, mConnectionHandler, mBrokers);
			ByteStream ch = mConnectionHandler.Send(buffer, true);
			mConnectionHandler.Free(ch);

			// Keeps the listener object reachable until the call has returned.
			GC.KeepAlive(listener);
			GC.KeepAlive(this);
		}
		
		public void Unsubscribe(IInformationBarListener listener)
		{
			int bufferSize = IntMarshaller.minSize + ByteMarshaller.minSize + IntMarshaller.minSize;
			bufferSize += InformationBarListenerMarshaller.SizeOf(listener);

			ByteStream buffer = mConnectionHandler.Allocate(bufferSize);

			IntMarshaller.Encode(buffer.Writer, StubId, mConnectionHandler);
			ByteMarshaller.Encode(buffer.Writer, mModuleId, mConnectionHandler);
			IntMarshaller.Encode(buffer.Writer, (int) FunctionID.INFORMATIONBARS_UNSUBSCRIBE, mConnectionHandler);

			// Encoded the same way as in Subscribe, so the remote side receives the listener's
			// stub id.
			InformationBarListenerMarshaller.Encode(buffer.Writer, listener, mConnectionHandler, mBrokers);
			ByteStream ch = mConnectionHandler.Send(buffer, true);
			mConnectionHandler.Free(ch);

			GC.KeepAlive(listener);
			GC.KeepAlive(this);
		}
		
	}
}
