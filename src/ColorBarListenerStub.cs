using System.Collections.Generic;

using Ixvera.Proglibs.Ipc2;
using Ixvera.Proglibs.Dus;


namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// On the server, the stub implementation corresponding to ColorBarListenerProxy.cs
    /// </summary>
    internal class ColorBarListenerStub : IStub
    {
        /// <summary>
        /// The ID issued when the listener was marshalled; server proxies address this.
        /// </summary>
        public int Id { get; private set; }
        public object Key { get; private set; }

        /// <summary>
        /// The client listener that receives the events.
        /// </summary>
        internal IColorBarListener Instance { get; private set; }

        /// <summary>
        /// Our count of the number of proxies and stubs we expect to hear from.
        /// </summary>
        private int  mReferenceCount    = 1;
        private readonly byte mModuleId;
        private readonly ConnectionHandler mConnection;
        private readonly IInterfaceBrokers mBrokers;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="key">Opaque pointer to the real object. Paraphrased from Ipc.h of interface colori:
        /// <para>The same key can give rise to multiple stubs. X-tremely useful when you want to transfer live objects
        /// such as observers.
        /// In some use cases this argument will be used exclusively (read: it's an opaque pointer, see the callback Make-method
        /// in IpcCsharpHandler.cs)). This goes for the transfer of raw native objects, as well as
        /// some adapter/wrapper cases.</para>
        /// </param>
        /// <param name="id">The per "ch with server", unique ID of this object. The ID is supplied by the proxy.</param>
        /// <param name="ch">The connection handler.</param>
        /// <param name="brokers">Links across interfaces.</param>
        /// <param name="instance">Corresponding C# implementation.</param>
        internal ColorBarListenerStub(object key, int id, ConnectionHandler ch, IInterfaceBrokers brokers, IColorBarListener instance)
        {
            // Must equal the module ID the proxy writes.
            mModuleId = ch.GetModuleId(Defines.ModuleName);
            Key = key;
            Id = id;
            mConnection = ch;
            mBrokers    = brokers;
            Instance = instance;
        } // ColorBarListenerStub
        
        /// <summary>
        /// Log it or not?
        /// </summary>
        /// <param name="methodId">ID of the method to be tested for logging</param>
        public bool LogCall(int methodId)
        {
            // Every method of this stub is logged.
            return true;
        }  // LogCall

        /// <summary>
        /// Receives and handles a function-call message from mConnection, by making the
        /// corresponding call on mInstance and sending back a return message.
        /// </summary>
        /// <param name="data">The data from the message.</param>
        /// <param name="ch">>The ch handler this object is connected to.</param>
        /// <returns> The answer stream, which is to be freed by the caller.</returns>
        public ByteStream Receive(ByteStream data, ConnectionHandler ch)
        {
            ByteStream answer   = null;

            // Skips the module byte; routing has already used the stub ID.
            ByteMarshaller.Decode(data.Reader, ch);
            int rawMethodId     = IntMarshaller.Decode(data.Reader, ch);

            FunctionID methodId = (FunctionID)rawMethodId;

            switch(methodId)
            {
                case FunctionID.COLORBARLISTENER__REMOVE_REF:
                {
                    // The full count the server proxy gathered.
                    int amount = IntMarshaller.Decode(data.Reader, ch);
                    // Removal happens in the handler when the count hits zero.
                    DecreaseReferenceCountLocked(amount);
                    answer     = ch.Allocate(0);

                    ch.Free(data);
                    break;
                } // case COLORBARLISTENER__REMOVE_REF

                case FunctionID.COLORBARLISTENER_COLOR_BAR_CHANGED:
                {
                    ColorBar changedBar = ColorBarMarshaller.Decode(data.Reader, ch, mBrokers);
                    // Freed before the listener runs, so the request buffer is not held during the
                    // callback.
                    ch.Free(data);
                    Instance.ColorBarChanged(changedBar);

                    int answerSize = 0;
                    // An empty reply unblocks the server waiting in the proxy.
                    answer = ch.Allocate(answerSize);
                    break;
                } // case COLORBARLISTENER_COLOR_BAR_CHANGED

                case FunctionID.COLORBARLISTENER_COLOR_BARS_ADDED:
                {
                    // The whole list is decoded before the listener is called.
                    List<ColorBar> addedBars = ColorBarListMarshaller.Decode(data.Reader, ch, mBrokers);
                    ch.Free(data);
                    Instance.ColorBarsAdded(addedBars);

                    int answerSize = 0;
                    answer = ch.Allocate(answerSize);
                    break;
                } // case COLORBARLISTENER_COLOR_BARS_ADDED

                case FunctionID.COLORBARLISTENER_COLOR_BARS_REMOVED:
                {
                    List<ColorBar> removedBars = ColorBarListMarshaller.Decode(data.Reader, ch, mBrokers);
                    ch.Free(data);
                    Instance.ColorBarsRemoved(removedBars);

                    int answerSize = 0;
                    answer = ch.Allocate(answerSize);
                    break;
                } // case COLORBARLISTENER_COLOR_BARS_REMOVED

                default:
                {
                    // Unknown IDs are fatal; answer stays null.
                    Dus.Fatal("Unsupported method: " + rawMethodId);
                    break;
                }
            } // switch()

            return answer;
        } // Receive

        /// <summary>
        /// Increase reference count
        /// </summary>
        public void IncreaseReferenceCount()
        {
            // Not locked; serialized by the caller.
            ++mReferenceCount;
        } // IncreaseReferenceCount

        /// <summary>
        /// Remove references
        /// </summary>
        /// <param name="amount">amount of references to be removed</param>
        /// <returns>new mReferenceCount, if 0 will delete itself</returns>
        public int DecreaseReferenceCount(int amount)
        {
            // Zero means the handler may drop this stub.
            mReferenceCount -= amount;
            // A negative count means the counts diverged.
            Dus.Assert(mReferenceCount >= 0, "Negative reference count");
            return mReferenceCount;
        } // DecreaseReferenceCount

        private void DecreaseReferenceCountLocked(int amount)
        {
            // Takes the handler's lock and uses the type to find the table.
            mConnection.DecreaseStubReferenceCount(this, amount, typeof(IColorBarListener));
        } // DecreaseReferenceCountLocked
    } // ColorBarListenerStub
} // Ixvera.IFace.Colori
