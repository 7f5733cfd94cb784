/*
 * Serves requests addressed to one local ITrappingPresets object. Receive skips the module byte
 * and reads the function id. For each call it decodes the arguments, frees the request buffer and
 * invokes Instance. It then sizes the reply with the result type's SizeOf, allocates exactly that
 * and encodes the result into it. REMOVE_REF instead lowers this stub's references by the count
 * the peer's proxy sends, through the connection handler, and answers with an empty buffer.
 */
using Ixvera.Proglibs.Ipc2;
using System.Collections.Generic;
using Ixvera.Proglibs.Dus;

namespace Ixvera.IFace.Colori
{
    internal class TrappingPresetsStub : IStub
    {
        private readonly byte mModuleId;
        private readonly ConnectionHandler mConnection;
        private readonly IInterfaceBrokers mBrokers;
        /// <summary>
        /// Starts at 1 for the creating reference; REMOVE_REF lowers it by the peer's whole count.
        /// </summary>
        private int mReferenceCount = 1;

        internal TrappingPresetsStub(object key, int id, ConnectionHandler ch, IInterfaceBrokers brokers, ITrappingPresets instance)
        {
            mModuleId = ch.GetModuleId("colori");
            Key = key;
            Id = id;
            mConnection = ch;
            mBrokers = brokers;
            Instance = instance;
        }

        internal ITrappingPresets Instance { get; }

        public int Id { get; }

        public object Key { get; }

        /// <summary>
        /// Every method id is reported as loggable.
        /// </summary>
        public bool LogCall( int methodId )
        {
            return true;
        }

        public ByteStream Receive( ByteStream data, ConnectionHandler ch )
        {
            ByteStream result = null;
            // Skips the module byte the proxy wrote after its stub id; its value is not checked.
            ByteMarshaller.Decode(data.Reader, ch);
            int methodId = IntMarshaller.Decode(data.Reader, ch);
            FunctionID functionId = (FunctionID)methodId;
            switch (functionId)
            {
                case FunctionID.TRAPPINGPRESETS__REMOVE_REF:
                        {
                            // The peer proxy's accumulated count, e.g. 3 after creation and two
                            // increases.
                            int amount = IntMarshaller.Decode(data.Reader, ch);
                            DecreaseReferenceCountLocked(amount);
                            result = ch.Allocate(0);
                            // Freed after the amount is read; the empty reply was allocated first.
                            ch.Free(data);
                        }
                        break;
                case FunctionID.TRAPPINGPRESETS_GET:
                        {
                            string name = StringMarshaller.Decode(data.Reader, ch);
                            // The name is already decoded into a string, so the request buffer can
                            // go before Instance.Get runs.
                            ch.Free(data);

                            GetTrappingPresetResult getTrappingPresetResult = Instance.Get(name);
                            int result_size = 0;
                            // Sized from the actual result before allocation, so Encode writes
                            // into a buffer of exactly that size.
                            result_size = result_size + GetTrappingPresetResultMarshaller.SizeOf(getTrappingPresetResult);
                            result = ch.Allocate(result_size);

                            GetTrappingPresetResultMarshaller.Encode(result.Writer, getTrappingPresetResult, ch, mBrokers);
                        }
                        break;
                case FunctionID.TRAPPINGPRESETS_GET_NAMES:
                        {
                            // No arguments to read, so the request is released straight away.
                            ch.Free(data);

                            List<TrappingPresetInfo> trappingPresetInfoList = Instance.GetNames();
                            int result_size = 0;
                            result_size = result_size + TrappingPresetInfoListMarshaller.SizeOf(trappingPresetInfoList);
                            result = ch.Allocate(result_size);

                            TrappingPresetInfoListMarshaller.Encode(result.Writer, trappingPresetInfoList, ch, mBrokers);
                        }
                        break;
                case FunctionID.TRAPPINGPRESETS_ADD_TRAPPING_PRESET:
                        {
                            string name = StringMarshaller.Decode(data.Reader, ch);
                            // Decoded in the order the proxy encoded them: name first, then
                            // settings.
                            TrappingSettings trappingSettings = TrappingSettingsMarshaller.Decode(data.Reader, ch, mBrokers);
                            ch.Free(data);

                            AddTrappingPresetResult addTrappingPresetResult = Instance.AddTrappingPreset(name, trappingSettings);
                            int result_size = 0;
                            result_size = result_size + AddTrappingPresetResultMarshaller.SizeOf(addTrappingPresetResult);
                            result = ch.Allocate(result_size);

                            // Encoded without brokers, matching the proxy's decoder for this
                            // result type.
                            AddTrappingPresetResultMarshaller.Encode(result.Writer, addTrappingPresetResult, ch);
                        }
                        break;
                case FunctionID.TRAPPINGPRESETS_UPDATE_TRAPPING_PRESET:
                        {
                            string name = StringMarshaller.Decode(data.Reader, ch);
                            TrappingSettings trappingSettings = TrappingSettingsMarshaller.Decode(data.Reader, ch, mBrokers);
                            ch.Free(data);

                            UpdateTrappingPresetResult updateTrappingPresetResult = Instance.UpdateTrappingPreset(name, trappingSettings);
                            int result_size = 0;
                            result_size = result_size + UpdateTrappingPresetResultMarshaller.SizeOf(updateTrappingPresetResult);
                            result = ch.Allocate(result_size);

                            // Also encoded without brokers, as the proxy decodes it.
                            UpdateTrappingPresetResultMarshaller.Encode(result.Writer, updateTrappingPresetResult, ch);
                        }
                        break;
                case FunctionID.TRAPPINGPRESETS_REMOVE:
                        {
                            string name = StringMarshaller.Decode(data.Reader, ch);
                            ch.Free(data);

                            // The bool is the whole reply.
                            bool removeSuccessful = Instance.Remove(name);
                            int result_size = 0;
                            result_size = result_size + BoolMarshaller.SizeOf(removeSuccessful);
                            result = ch.Allocate(result_size);

                            BoolMarshaller.Encode(result.Writer, removeSuccessful, ch);
                        }
                        break;
                default:
                    // Any function id not handled above is treated as fatal.
                    Dus.Fatal("Unsupported method: " + methodId);
                    break;
            }

            return result;
        }

        public void IncreaseReferenceCount()
        {
            // Adds one reference; decreases arrive only through REMOVE_REF and
            // DecreaseReferenceCount.
            ++mReferenceCount;
        }

        public int DecreaseReferenceCount( int amount )
        {
            // Example: count 2 and amount 2 gives 0; amount 3 would give -1 and trip the assert.
            // The new count is returned.
            mReferenceCount -= amount;
            Dus.Assert(mReferenceCount >= 0, @"Negative reference count");
            return mReferenceCount;
        }

        private void DecreaseReferenceCountLocked( int amount )
        {
            // Routed through the connection handler with the interface type rather than adjusting
            // the count here.
            mConnection.DecreaseStubReferenceCount(this, amount, typeof(ITrappingPresets));
        }

    }
}
