/*
 * Dispatches calls arriving from the peer to a local ISpotcolorLibraryListener and keeps a count
 * of the remote references to it. Receive reads a module byte and a function id, decodes the
 * arguments that SpotcolorLibraryListenerProxy wrote after them, frees the request, calls Instance
 * and returns an empty reply. A remove-reference message carries an amount that is passed,
 * together with this stub, to the connection handler. The count starts at 1, the same initial
 * value the proxy keeps, so a proxy that was never reused gives up exactly one reference.
 */
using Ixvera.Proglibs.Dus;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    ///  Representation of a SpotcolorLibraryListener implementation in the server scope.
    /// </summary>
    internal class SpotcolorLibraryListenerStub : IStub
    {
        /// <summary>
        ///  Constructor.
        /// </summary>
        internal SpotcolorLibraryListenerStub(object key, int id, ConnectionHandler ch, IInterfaceBrokers brokers, ISpotcolorLibraryListener instance)
        {
            mModuleId = ch.GetModuleId("colori");
            Key = key;
            Id = id;
            mConnection = ch;
            mBrokers = brokers;

            this.Instance = instance;
        }

        internal ISpotcolorLibraryListener Instance { get; }

        /// @see colori::IStub::Id
        public int Id { get; }

        /// @see colori::IStub::Key
        public object Key { get; }

        /// @see colori::IStub::LogCall
        public bool LogCall(int methodId)
        {
            return true;
        }

        /// @see colori::IStub::Receive
        public ByteStream Receive(ByteStream data, ConnectionHandler ch)
        {
            ByteStream sendData = null;

            // Module id
            ByteMarshaller.Decode(data.Reader, ch);
            // Function id
            int functionIdAsInt = IntMarshaller.Decode(data.Reader, ch);
            // The cast does no range check; an id with no matching case goes to the default
            // branch.
            FunctionID functionId = (FunctionID) functionIdAsInt;

            switch (functionId)
            {
                // Method Release all references to this object implementation.
                case FunctionID.SPOTCOLORLIBRARYLISTENER__REMOVE_REF:
                    {
                        // The proxy sends its whole mReferenceCount here, so one message drops all
                        // of its references at once; e.g. a proxy that was reused twice sends 3.
                        int amount = IntMarshaller.Decode(data.Reader, ch);

                        DecreaseReferenceCountLocked(amount);

                        sendData = ch.Allocate(0);
                        ch.Free(data);
                        break;
                    }
                // Method 'LibraryAdded'
                case FunctionID.SPOTCOLORLIBRARYLISTENER_LIBRARY_ADDED:
                    {
                        // Where ch.IsServer is false, the id is mapped to a proxy for the peer's
                        // library, created or reused; otherwise it is mapped to the instance
                        // behind an existing local stub.
                        ISpotcolorLibrary library = SpotcolorLibraryMarshaller.Decode(data.Reader, ch, mBrokers);
                        // Every argument has been read by now, so the request buffer is released
                        // before the listener runs and is not held during the callback.
                        ch.Free(data);
                        this.Instance.LibraryAdded(library);

                        // The listener methods return nothing, so the reply is empty; the proxy
                        // frees it unread once it arrives.
                        int sendDataSize = 0;
                        sendData = ch.Allocate(sendDataSize);
                        break;
                    }
                // Method 'LibraryChanged'
                case FunctionID.SPOTCOLORLIBRARYLISTENER_LIBRARY_CHANGED:
                    {
                        ISpotcolorLibrary library = SpotcolorLibraryMarshaller.Decode(data.Reader, ch, mBrokers);
                        ch.Free(data);
                        this.Instance.LibraryChanged(library);

                        int sendDataSize = 0;
                        sendData = ch.Allocate(sendDataSize);
                        break;
                    }
                // Method 'LibraryRemoved'
                case FunctionID.SPOTCOLORLIBRARYLISTENER_LIBRARY_REMOVED:
                    {
                        ISpotcolorLibrary library = SpotcolorLibraryMarshaller.Decode(data.Reader, ch, mBrokers);
                        ch.Free(data);
                        this.Instance.LibraryRemoved(library);

                        int sendDataSize = 0;
                        sendData = ch.Allocate(sendDataSize);
                        break;
                    }
                default:
                    // Dus.Fatal handles an unknown id; if Fatal returns, sendData is still null
                    // and Receive returns null.
                    Dus.Fatal("Unsupported method: " + functionIdAsInt);
                    break;
            }
            return sendData;
        }

        public void IncreaseReferenceCount()
        {
            ++mReferenceCount;
        }

        public int DecreaseReferenceCount(int amount)
        {
            // Example: the count starts at 1, two IncreaseReferenceCount calls make 3, and a
            // remove-ref of 3 leaves 0, which is returned; an amount of 4 would trip the assert.
            mReferenceCount -= amount;

            Dus.Assert(mReferenceCount >= 0, "Negative reference count");

            return mReferenceCount;
        }

        private void DecreaseReferenceCountLocked(int amount)
        {
            // The amount does not change mReferenceCount here; the stub, the amount and the
            // interface type go to the connection handler instead.
            mConnection.DecreaseStubReferenceCount(this, amount, typeof(ISpotcolorLibraryListener));
        }

        private readonly byte mModuleId;
        private int mReferenceCount = 1;
        private readonly ConnectionHandler mConnection;
        private readonly IInterfaceBrokers mBrokers; 
    }
}
