using Ixvera.Proglibs.Dus;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    ///  Implementation of SpotcolorLibraryListener to perform marshalling and send calls on to the Spotcolor library listener in the server scope.
    /// </summary>
    internal class SpotcolorLibraryListenerProxy : ISpotcolorLibraryListener, IProxy
    {
        /// <summary>
        ///  Constructor.
        /// </summary>
        /// <param name="stubId">Id of the spotcolorlibrarylistener stub in the server scope.</param>
        /// <param name="connectionHandler">Handle for communicating with the server.</param>
        internal SpotcolorLibraryListenerProxy(int stubId, ConnectionHandler connectionHandler, IInterfaceBrokers brokers)
        {
            // StubId is the id of the remote stub. Every call writes it first so the receiving
            // side can route the message.
            StubId = stubId;
            mConnectionHandler = connectionHandler;
            mBrokers = brokers;
            mModuleId = mConnectionHandler.GetModuleId("colori");
        }

        /// <remarks>
        /// Disposer method. Sending Release Reference.
        /// </remarks>
        ~SpotcolorLibraryListenerProxy()
        {
            // Exceptions are swallowed because the finalizer thread must not throw. A failed
            // release is simply lost.
            try
            {
                // Skips the release if ReleaseReferences already ran, so the remote count is never
                // decremented twice.
                if (!mDisposed)
                {
                    // Run on the thread pool, so the finalizer thread never waits for the peer's reply.
                    System.Threading.Tasks.Task.Run(ReleaseReferences);
                }
            }
            catch (System.Exception)
            {
                // Lifecycle methods shouldn't throw exceptions
            }
        }
        
        /// @see colori::IProxy::ReleaseReferences
        public void ReleaseReferences()
        {
            // Marked disposed first, so a later finalizer run does not send a second release.
            lock(this)
            {
                if (mDisposed) return;
                mDisposed = true;
            }
            // Runs whether or not the release message was sent.
            // Before the count is read: the handler raises a reused proxy's count under its own lock,
            // which RemoveProxy takes, so no reference joins the count after it is sent.
            mConnectionHandler.RemoveProxy(StubId);

            // When disconnected, no message is sent and only the local proxy entry is dropped.
            if(mConnectionHandler.IsConnected)
            {
                // 13 bytes: 4 for the stub id, 1 for the module id, 4 for the function id and 4
                // for the reference count.
                ByteStream sendData = mConnectionHandler.Allocate(13);
                IntMarshaller.Encode(sendData.Writer, StubId, mConnectionHandler);
                ByteMarshaller.Encode(sendData.Writer, mModuleId, mConnectionHandler);
                IntMarshaller.Encode(sendData.Writer, (int)FunctionID.SPOTCOLORLIBRARYLISTENER__REMOVE_REF, mConnectionHandler);
                // Sends every reference this proxy accumulated, so the stub drops them all in one
                // step.
                IntMarshaller.Encode(sendData.Writer, mReferenceCount, mConnectionHandler);
                ByteStream receiveData = mConnectionHandler.Send(sendData, true);
                mConnectionHandler.Free(receiveData);
            }
        }

        public int StubId { get; }

        public void IncreaseReferenceCount()
        {
            // Locked because references may be taken from several threads, while the finalizer
            // reads the count on its own thread.
            lock(this)
            {
                ++mReferenceCount;
            }
        }

        /// @see colori::ISpotcolorLibraryListener::LibraryAdded
        public void LibraryAdded(ISpotcolorLibrary library)
        {
            // 9 bytes of header (4 for the stub id, 1 for the module id, 4 for the function id)
            // plus the 4-byte library id from SpotcolorLibraryMarshaller.SizeOf, so 13 in total.
            int sendDataSize = 9;
            sendDataSize += SpotcolorLibraryMarshaller.SizeOf(library);
            ByteStream sendData = mConnectionHandler.Allocate(sendDataSize);
            IntMarshaller.Encode(sendData.Writer, StubId, mConnectionHandler);
            ByteMarshaller.Encode(sendData.Writer, mModuleId, mConnectionHandler);
            IntMarshaller.Encode(sendData.Writer, (int)FunctionID.SPOTCOLORLIBRARYLISTENER_LIBRARY_ADDED, mConnectionHandler);
            SpotcolorLibraryMarshaller.Encode(sendData.Writer, library, mConnectionHandler, mBrokers);

            // The send is synchronous. The empty reply only signals completion and is freed
            // straight away.
            ByteStream recvData = mConnectionHandler.Send(sendData, true);
            mConnectionHandler.Free(recvData);
            // Keeps the library and this proxy reachable until the send returns. Otherwise a
            // finalizer could release their remote references while the call is still in flight.
            System.GC.KeepAlive(library);
            System.GC.KeepAlive(this);
        }

        /// @see colori::ISpotcolorLibraryListener::LibraryChanged
        public void LibraryChanged(ISpotcolorLibrary library)
        {
            // Same 9-byte header plus 4-byte library id as LibraryAdded; only the function id
            // differs.
            int sendDataSize = 9;
            sendDataSize += SpotcolorLibraryMarshaller.SizeOf(library);
            ByteStream sendData = mConnectionHandler.Allocate(sendDataSize);
            IntMarshaller.Encode(sendData.Writer, StubId, mConnectionHandler);
            ByteMarshaller.Encode(sendData.Writer, mModuleId, mConnectionHandler);
            IntMarshaller.Encode(sendData.Writer, (int)FunctionID.SPOTCOLORLIBRARYLISTENER_LIBRARY_CHANGED, mConnectionHandler);
            SpotcolorLibraryMarshaller.Encode(sendData.Writer, library, mConnectionHandler, mBrokers);

            ByteStream recvData = mConnectionHandler.Send(sendData, true);
            mConnectionHandler.Free(recvData);
            System.GC.KeepAlive(library);
            System.GC.KeepAlive(this);
        }

        /// @see colori::ISpotcolorLibraryListener::LibraryRemoved
        public void LibraryRemoved(ISpotcolorLibrary library)
        {
            // Same layout as LibraryAdded, with the LIBRARY_REMOVED function id.
            int sendDataSize = 9;
            sendDataSize += SpotcolorLibraryMarshaller.SizeOf(library);
            ByteStream sendData = mConnectionHandler.Allocate(sendDataSize);
            IntMarshaller.Encode(sendData.Writer, StubId, mConnectionHandler);
            ByteMarshaller.Encode(sendData.Writer, mModuleId, mConnectionHandler);
            IntMarshaller.Encode(sendData.Writer, (int)FunctionID.SPOTCOLORLIBRARYLISTENER_LIBRARY_REMOVED, mConnectionHandler);
            SpotcolorLibraryMarshaller.Encode(sendData.Writer, library, mConnectionHandler, mBrokers);

            ByteStream recvData = mConnectionHandler.Send(sendData, true);
            mConnectionHandler.Free(recvData);
            System.GC.KeepAlive(library);
            System.GC.KeepAlive(this);
        }

        private bool mDisposed = false;
        private ConnectionHandler mConnectionHandler;
        private readonly IInterfaceBrokers mBrokers; 
        private byte mModuleId;
        /// <summary>
        /// Starts at 1 for the reference held when the proxy was created.
        /// </summary>
        private int mReferenceCount = 1;
    }
}
