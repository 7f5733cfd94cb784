using System;
using Ixvera.Proglibs.Dus;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("IdlCodeGeneratorCS3", "0.1")]
    class ConversionDataListenerStub : IStub
    {
        private readonly byte mModuleId;

        /// <summary>
        /// The Broker's Connection object
        /// </summary>
        private readonly ConnectionHandler mConnection;

        private readonly IInterfaceBrokers mBrokers;

        private int mReferenceCount = 1;

        internal ConversionDataListenerStub(object key, int id, ConnectionHandler ch, IInterfaceBrokers brokers, IConversionDataListener instance)
        {
            mModuleId = ch.GetModuleId("colori");
            Key = key;
            Id = id;
            mConnection = ch;
            mBrokers = brokers;
            Instance = instance;
        }

        internal IConversionDataListener Instance { get; }

        public int Id { get; }

        public object Key { get; }

        public bool LogCall(int methodId)
        {
            return true;
        }

        /// <summary>
        /// This function decodes the transfered messages by calling the appropriate function, and encodes the result if needed.
        /// </summary>
        /// <param name="data">Contains the received data.</param>
        /// <param name="ch">Is needed for future calls.</param>
        public ByteStream Receive(ByteStream data, ConnectionHandler ch)
        {
            ByteStream result = null;
            ByteMarshaller.Decode(data.Reader, ch);
            int methodId = IntMarshaller.Decode(data.Reader, ch);
            FunctionID functionId = (FunctionID)(methodId);
            switch (functionId)
            {
                case FunctionID.CONVERSIONDATALISTENER__REMOVE_REF:
                    {
                        Int32 amount = IntMarshaller.Decode(data.Reader, ch);
                        this.DecreaseReferenceCountLocked(amount);
                        result = ch.Allocate(0);
                        ch.Free(data);
                    }
                    break;
                case FunctionID.CONVERSIONDATALISTENER_CONVERSION_DATA_SET:
                    {
                        bool successful = BoolMarshaller.Decode(data.Reader, ch);
                        ch.Free(data);

                        Instance.ConversionDataSet(successful);
                        Int32 returnValueSize = 0;
                        result = ch.Allocate(returnValueSize);
                    }
                    break;
                default:
                     Dus.Fatal("Unsupported method: " + methodId);
                    break;
            }

            return result;
        }

        public void IncreaseReferenceCount()
        {
            this.mReferenceCount++;
        }

        public int DecreaseReferenceCount(int amount)
        {
            this.mReferenceCount -= amount;
            Dus.Assert(this.mReferenceCount >= 0, "Negative reference count");
            return this.mReferenceCount;
        }

        private void DecreaseReferenceCountLocked(int amount)
        {
            this.mConnection.DecreaseStubReferenceCount(this, amount, typeof(IConversionDataListener));
        }
    }
}
