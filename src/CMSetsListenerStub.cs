/*
 * Serves calls from a connection peer to a local ICMSetsListener. Receive reads the function id
 * and its string arguments from the request, frees the request stream, calls the listener, and
 * answers with an empty reply stream. A remove-ref frame does not call the listener; its amount
 * goes to the connection handler's DecreaseStubReferenceCount, and the stub's count only changes
 * through IncreaseReferenceCount and DecreaseReferenceCount.
 */
using Ixvera.Proglibs.Dus;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    internal class CMSetsListenerStub : IStub
    {
        private readonly byte mModuleId;
        private readonly ConnectionHandler mConnection;
        private readonly IInterfaceBrokers mBrokers;
        /// <summary>
        /// Starts at 1, so a single remove-ref with an amount of 1 brings it to 0; the assert in
        /// DecreaseReferenceCount fires if the count ever goes below zero.
        /// </summary>
        private int mReferenceCount = 1;

        internal CMSetsListenerStub(object key, int id, ConnectionHandler ch, IInterfaceBrokers brokers, ICMSetsListener instance)
        {
            mModuleId = ch.GetModuleId("colori");
            Key = key;
            Id = id;
            mConnection = ch;
            mBrokers = brokers;
            Instance = instance;
        }
        internal ICMSetsListener Instance { get; }

        public int Id { get; }

        public object Key { get; }

        public bool LogCall(int methodId)
        {
            return true;
        }

        public ByteStream Receive(ByteStream data, ConnectionHandler ch)
        {
            ByteStream returnValue = null;
            // Reads and discards the byte that a proxy writes after the stub id (its module id),
            // which moves the reader on to the function id.
            ByteMarshaller.Decode(data.Reader, ch);

            int functionId = IntMarshaller.Decode(data.Reader, ch);
            FunctionID functionIdEnum = (FunctionID) functionId;
            switch(functionIdEnum)
            {
                case FunctionID.CMSETSLISTENER__REMOVE_REF:
                {
                    int amount = IntMarshaller.Decode(data.Reader, ch);
                    DecreaseReferenceCountLocked(amount);
                    // The reply is an empty stream rather than null, the same as for the listener
                    // calls below.
                    returnValue = ch.Allocate(0);
                    // Freed only after the amount has been decoded, because data.Reader reads from
                    // this stream.
                    ch.Free(data);
                    break;
                }
                case FunctionID.CMSETSLISTENER_ON_CM_SET_RENAME:
                {
                    string oldSetName = StringMarshaller.Decode(data.Reader, ch);
                    string newSetName = StringMarshaller.Decode(data.Reader, ch);
                    // Both names are already decoded, so the request stream is freed before the
                    // listener runs and is not held during the call.
                    ch.Free(data);
                    Instance.OnCMSetRename(oldSetName, newSetName);

                    int returnStreamSize = 0;
                    returnValue = ch.Allocate(returnStreamSize);

                    break;
                }
                case FunctionID.CMSETSLISTENER_ON_CM_SET_REMOVE:
                {
                    string removedSetName = StringMarshaller.Decode(data.Reader, ch);
                    ch.Free(data);
                    Instance.OnCMSetRemove(removedSetName);

                    int returnStreamSize = 0;
                    returnValue = ch.Allocate(returnStreamSize);

                    break;
                }
                default:
                    // An unknown id goes to Dus.Fatal; if that returns, returnValue is still null
                    // and the request stream is not freed.
                    Dus.Fatal("Unsupported method: " + functionId);
                    break;
            }
            return returnValue;
        }

        public void IncreaseReferenceCount()
        {
            mReferenceCount++;
        }
        /// <summary>
        /// Subtracts the amount and returns what is left: a count of 3 with an amount of 2 returns
        /// 1.
        /// </summary>
        public int DecreaseReferenceCount(int amount)
        {
            mReferenceCount -= amount;
            Dus.Assert(mReferenceCount >= 0, "Negative reference count");
            return mReferenceCount;
        }
        /// <summary>
        /// Passes the stub, the amount and the interface type to the connection handler instead of
        /// changing mReferenceCount here.
        /// </summary>
        private void DecreaseReferenceCountLocked(int amount)
        {
            mConnection.DecreaseStubReferenceCount(this, amount, typeof(ICMSetsListener));
        }
    }
}
