/*
 * Receives calls sent by a listener proxy and runs them on the local listener instance. Receive
 * switches on the function id and answers both of its methods with an empty buffer. The REMOVE_REF
 * call passes the received amount to the connection handler instead of changing the count here.
 */
using Ixvera.Proglibs.Dus;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    class ColorDefaultsListenerStub: IStub
    {
        internal ColorDefaultsListenerStub(object key, int id, ConnectionHandler ch, IInterfaceBrokers brokers, IColorDefaultsListener instance)
        {
            mModuleId = ch.GetModuleId("colori");
            Key = key;
            Id = id;
            mConnection = ch;
            mBrokers = brokers;
            Instance = instance;
        }

        public bool LogCall(int methodId)
        {
            return true;
        }

        public ByteStream Receive(ByteStream data, ConnectionHandler ch)
        {
            ByteStream retVal = null;
            // Reads and drops the one-byte module id, so the reader moves on to the four-byte
            // function id.
            ByteMarshaller.Decode(data.Reader, ch);
            var funcIdInt = IntMarshaller.Decode(data.Reader, ch);
            var funcId = (FunctionID) funcIdInt;
            switch (funcId)
            {
                case FunctionID.COLORDEFAULTSLISTENER__REMOVE_REF:
                {
                    var amount = IntMarshaller.Decode(data.Reader, ch);
                    // The amount is the proxy's whole reference count, so one message can drop
                    // several references.
                    DecreaseReferenceCountLocked(amount);
                    retVal = ch.Allocate(0);
                    ch.Free(data);
                    break;
                }
                case FunctionID.COLORDEFAULTSLISTENER_ON_COLOR_DEFAULTS_CHANGED:
                {
                    // The request carries no arguments, so it is freed before the listener runs;
                    // the empty reply is what the proxy's Send gets back.
                    ch.Free(data);
                    Instance.OnColorDefaultsChanged();
                    var sendSize = 0;
                    retVal  = ch.Allocate(sendSize);
                    break;
                }
                default:
                    Dus.Fatal("Unsupported method: " + funcIdInt);
                    break;
            }

            return retVal;
        }

        internal IColorDefaultsListener Instance { get; }

        public int Id { get; }

        public object Key { get; }

        public void IncreaseReferenceCount()
        {
            mReferenceCount++;
        }

        public int DecreaseReferenceCount(int amount)
        {
            // Example: a count of 3 and an amount of 3 leave 0, while an amount of 4 would give -1
            // and fail the assert.
            mReferenceCount -= amount;
            Dus.Assert(mReferenceCount >= 0, "Negative reference count");
            return mReferenceCount;
        }

        void DecreaseReferenceCountLocked(int amount)
        {
            mConnection.DecreaseStubReferenceCount(this, amount, typeof(IColorDefaultsListener));
        }

        readonly byte mModuleId;
        readonly ConnectionHandler mConnection;
        readonly IInterfaceBrokers mBrokers;
        int mReferenceCount = 1;
    }
}
