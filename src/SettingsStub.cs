/*
 * Serves calls from a connection peer to a local ISettings. Receive skips the module byte, reads
 * the function id, and decodes the arguments for that id. It frees the request stream before
 * calling the instance, then sizes and allocates the reply and encodes any result into it. Void
 * calls and remove-ref frames get an empty reply. A remove-ref amount goes to the connection
 * handler rather than straight to mReferenceCount.
 */
using System.Collections.Generic;
using Ixvera.Proglibs.Dus;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    internal class SettingsStub : IStub
    {
        private readonly byte mModuleId;
        private readonly ConnectionHandler mConnection;
        private readonly IInterfaceBrokers mBrokers;
        /// <summary>
        /// Starts at 1; DecreaseReferenceCount asserts that it never goes below zero.
        /// </summary>
        private int mReferenceCount = 1;

        internal SettingsStub(object key, int id, ConnectionHandler ch, IInterfaceBrokers brokers, ISettings instance)
        {
            mModuleId = ch.GetModuleId("colori");
            Key = key;
            Id = id;
            mConnection = ch;
            mBrokers = brokers;
            Instance = instance;
        }
        internal ISettings Instance { get; }

        public int Id { get; }

        public object Key { get; }

        public bool LogCall(int methodId)
        {
            return true;
        }

        public ByteStream Receive(ByteStream data, ConnectionHandler ch)
        {
            ByteStream returnValue = null;
            // Discards the module id byte that the proxy writes after the stub id, so the next
            // read is the function id.
            ByteMarshaller.Decode(data.Reader, ch);

            int functionId = IntMarshaller.Decode(data.Reader, ch);
            FunctionID functionIdEnum = (FunctionID) functionId;
            switch(functionIdEnum)
            {
                case FunctionID.SETTINGS__REMOVE_REF:
                {
                    int amount = IntMarshaller.Decode(data.Reader, ch);
                    // The count from the proxy's ReleaseReferences is passed to the connection
                    // handler in one call, however many references it covers.
                    DecreaseReferenceCountLocked(amount);
                    returnValue = ch.Allocate(0);
                    ch.Free(data);
                    break;
                }
                case FunctionID.SETTINGS_GET_SETTING:
                {
                    List<string> keys = SettingKeysMarshaller.Decode(data.Reader, ch, mBrokers);
                    // Freed once the keys are decoded, so the request buffer is not held while
                    // GetSetting runs.
                    ch.Free(data);
                    List<SettingItem> result = Instance.GetSetting(keys);

                    int returnStreamSize = 0;
                    // The reply is sized from the result before allocation, so the stream is
                    // created at the size the encoder will write.
                    returnStreamSize += SettingItemsMarshaller.SizeOf(result);
                    returnValue = ch.Allocate(returnStreamSize);
                    SettingItemsMarshaller.Encode(returnValue.Writer, result, ch, mBrokers);

                    break;
                }
                case FunctionID.SETTINGS_SET_SETTING:
                {
                    List<SettingItem> items = SettingItemsMarshaller.Decode(data.Reader, ch, mBrokers);
                    // The request is freed before SetSetting runs; the reply stays empty because
                    // the method returns nothing.
                    ch.Free(data);
                    Instance.SetSetting(items);

                    int returnStreamSize = 0;
                    returnValue = ch.Allocate(returnStreamSize);

                    break;
                }
                case FunctionID.SETTINGS_GET_POSSIBLE_VALUES:
                {
                    string key = StringMarshaller.Decode(data.Reader, ch);
                    ch.Free(data);
                    PossibleValues result = Instance.GetPossibleValues(key);

                    int returnStreamSize = 0;
                    returnStreamSize += PossibleValuesMarshaller.SizeOf(result);
                    returnValue = ch.Allocate(returnStreamSize);
                    PossibleValuesMarshaller.Encode(returnValue.Writer, result, ch, mBrokers);

                    break;
                }
                default:
                    // An unknown id goes to Dus.Fatal; if that returns, Receive returns null
                    // without freeing data.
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
        /// Subtracts the amount and returns what is left: a count of 2 with an amount of 2 returns
        /// 0.
        /// </summary>
        public int DecreaseReferenceCount(int amount)
        {
            mReferenceCount -= amount;
            Dus.Assert(mReferenceCount >= 0, "Negative reference count");
            return mReferenceCount;
        }
        /// <summary>
        /// Passes this stub, the amount and typeof(ISettings) to the connection handler instead of
        /// changing the count here.
        /// </summary>
        private void DecreaseReferenceCountLocked(int amount)
        {
            mConnection.DecreaseStubReferenceCount(this, amount, typeof(ISettings));
        }
    }
}
