/*
 * Receives requests addressed to one local IProcedureConfigurationListener and dispatches them to
 * it. Receive skips the module byte and reads the function id. It decodes the arguments in the
 * order the proxy wrote them, frees the request buffer, calls Instance and returns an empty reply.
 * A REMOVE_REF request carries the count the peer's proxy accumulated. That count is handed to the
 * connection handler together with the interface type, and DecreaseReferenceCount applies it to
 * this stub.
 */
using Ixvera.Proglibs.Ipc2;
using Ixvera.Proglibs.Dus;

namespace Ixvera.IFace.Colori
{
    internal class ProcedureConfigurationListenerStub : IStub
    {
        private readonly byte mModuleId;
        private readonly ConnectionHandler mConnection;
        private readonly IInterfaceBrokers mBrokers;
        /// <summary>
        /// Starts at 1 for the reference that created the stub and is lowered by the amounts
        /// REMOVE_REF brings.
        /// </summary>
        private int mReferenceCount = 1;

        internal ProcedureConfigurationListenerStub(object key, int id, ConnectionHandler ch, IInterfaceBrokers brokers, IProcedureConfigurationListener instance)
        {
            mModuleId = ch.GetModuleId("colori");
            Key = key;
            Id = id;
            mConnection = ch;
            mBrokers = brokers;
            Instance = instance;
        }

        internal IProcedureConfigurationListener Instance { get; }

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
            // The module byte is read only to move past it; its value is not checked. The stub id
            // the proxy wrote first is not read here.
            ByteMarshaller.Decode(data.Reader, ch);
            int methodId = IntMarshaller.Decode(data.Reader, ch);
            FunctionID functionId = (FunctionID)methodId;
            switch (functionId)
            {
                case FunctionID.PROCEDURECONFIGURATIONLISTENER__REMOVE_REF:
                        {
                            // The peer proxy's whole count, e.g. 3 if it was increased twice after
                            // creation.
                            int amount = IntMarshaller.Decode(data.Reader, ch);
                            DecreaseReferenceCountLocked(amount);
                            result = ch.Allocate(0);
                            // Freed after the amount has been read; the empty reply is already
                            // allocated.
                            ch.Free(data);
                        }
                        break;
                case FunctionID.PROCEDURECONFIGURATIONLISTENER_PROCEDURE_CONFIGURATION_CHANGED:
                        {
                            SensorType sensor = SensorTypeMarshaller.Decode(data.Reader, ch);
                            ProcedureConfigurationThresholds procedureConfiguration = ProcedureConfigurationThresholdsMarshaller.Decode(data.Reader, ch, mBrokers);
                            // Both arguments are decoded before this, so the request buffer is not
                            // held while the listener runs.
                            ch.Free(data);

                            Instance.ProcedureConfigurationChanged(sensor, procedureConfiguration);
                            int result_size = 0;
                            // Zero-size reply: the proxy waits for this buffer and then frees it.
                            result = ch.Allocate(result_size);

                        }
                        break;
                case FunctionID.PROCEDURECONFIGURATIONLISTENER_MEASUREMENT_ACCURACY_THRESHOLDS_CHANGED:
                        {
                            SensorType sensor = SensorTypeMarshaller.Decode(data.Reader, ch);
                            MeasurementAccuracyThresholds measurementAccuracy = MeasurementAccuracyThresholdsMarshaller.Decode(data.Reader, ch, mBrokers);
                            ch.Free(data);

                            Instance.MeasurementAccuracyThresholdsChanged(sensor, measurementAccuracy);
                            int result_size = 0;
                            result = ch.Allocate(result_size);

                        }
                        break;
                case FunctionID.PROCEDURECONFIGURATIONLISTENER_PURE_PAPERWHITE_CMYK_THRESHOLDS_CHANGED:
                        {
                            SensorType sensor = SensorTypeMarshaller.Decode(data.Reader, ch);
                            PurePaperwhiteCmykThresholds purePaperwhiteCmyk = PurePaperwhiteCmykThresholdsMarshaller.Decode(data.Reader, ch, mBrokers);
                            ch.Free(data);

                            Instance.PurePaperwhiteCmykThresholdsChanged(sensor, purePaperwhiteCmyk);
                            int result_size = 0;
                            result = ch.Allocate(result_size);

                        }
                        break;
                default:
                    // Any function id not listed above is treated as fatal.
                    Dus.Fatal("Unsupported method: " + methodId);
                    break;
            }

            return result;
        }

        public void IncreaseReferenceCount()
        {
            ++mReferenceCount;
        }

        public int DecreaseReferenceCount( int amount )
        {
            // Example: count 3 and amount 3 gives 0; amount 4 would give -1 and trip the assert.
            // The new count is returned.
            mReferenceCount -= amount;
            Dus.Assert(mReferenceCount >= 0, @"Negative reference count");
            return mReferenceCount;
        }

        private void DecreaseReferenceCountLocked( int amount )
        {
            // Goes through the connection handler with the interface type instead of calling
            // DecreaseReferenceCount directly.
            mConnection.DecreaseStubReferenceCount(this, amount, typeof(IProcedureConfigurationListener));
        }

    }
}
