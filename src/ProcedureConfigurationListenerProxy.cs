/*
 * Stands in for an IProcedureConfigurationListener on the other end of the connection. Each
 * interface call becomes a request addressed by StubId and the module id, sent through the
 * ConnectionHandler, and the reply buffer is released. A reference count starts at 1 and rises
 * through IncreaseReferenceCount. ReleaseReferences, called directly or scheduled by the
 * finalizer, unregisters the proxy and sends the whole count in one REMOVE_REF request so the
 * remote stub can drop the same number. mDisposed makes that release happen at most once.
 */
using System;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    internal class ProcedureConfigurationListenerProxy : IProcedureConfigurationListener, IProxy
    {
        /// <summary>
        /// Set once under lock(this) by the first ReleaseReferences; later calls and the finalizer
        /// then do nothing.
        /// </summary>
        private bool mDisposed = false;
        private ConnectionHandler mConnectionHandler;
        private readonly IInterfaceBrokers mBrokers;
        /// <summary>
        /// Looked up once for "colori" and written right after StubId in every request.
        /// </summary>
        private byte mModuleId;
      public int StubId { get; }
        /// <summary>
        /// Starts at 1 for the reference that created the proxy; after two IncreaseReferenceCount
        /// calls it is 3, and REMOVE_REF carries 3.
        /// </summary>
        private int mReferenceCount = 1;

        internal ProcedureConfigurationListenerProxy(int stubId, ConnectionHandler connectionHandler, IInterfaceBrokers brokers)
        {
            StubId = stubId;
            mConnectionHandler = connectionHandler;
            mBrokers = brokers;
            mModuleId = mConnectionHandler.GetModuleId("colori");
        }

        ~ProcedureConfigurationListenerProxy()
        {
            // Exceptions are swallowed because one escaping a finalizer would end the process.
            try
            {
                if (!mDisposed)
                {
                    // Run on the thread pool, so the finalizer thread never waits for the peer's reply.
                    System.Threading.Tasks.Task.Run(ReleaseReferences);
                }
            }
            catch (Exception)
            {
            }
        }

        public void ReleaseReferences()
        {
            lock (this)
            {
                // Test and set under the lock, so two callers, or a caller and the finalizer's
                // task, release only once.
                if (mDisposed) return;
                mDisposed = true;
            }
            // Before the count is read: the handler raises a reused proxy's count under its own lock,
            // which RemoveProxy takes, so no reference joins the count after it is sent.
            mConnectionHandler.RemoveProxy(this.StubId);
            if (mConnectionHandler.IsConnected)
            {
                // Sized for the header written below plus the 4-byte reference count that follows
                // it.
                ByteStream stream = mConnectionHandler.Allocate(4 + 5 + 4);
                IntMarshaller.Encode(stream.Writer, StubId, mConnectionHandler);
                ByteMarshaller.Encode(stream.Writer, mModuleId, mConnectionHandler);
                IntMarshaller.Encode(stream.Writer, (int)FunctionID.PROCEDURECONFIGURATIONLISTENER__REMOVE_REF, mConnectionHandler);
                IntMarshaller.Encode(stream.Writer, mReferenceCount, mConnectionHandler);
                ByteStream recieved = mConnectionHandler.Send(stream, true);
                mConnectionHandler.Free(recieved);
            }
        }

        public void IncreaseReferenceCount()
        {
            // Locked on the same object as the disposed check, so concurrent increments are not
            // lost.
            lock (this)
            {
                ++mReferenceCount;
            }
        }


      public void ProcedureConfigurationChanged( SensorType sensor, ProcedureConfigurationThresholds procedureConfiguration )
      {
         // 4 + 5 covers the fixed header written first: stub id, module id and function id;
         // argument sizes are added below.
         const int static_data_size = 4 + 5;
         int data_size = static_data_size;
         data_size += SensorTypeMarshaller.SizeOf(sensor);
         data_size += ProcedureConfigurationThresholdsMarshaller.SizeOf(procedureConfiguration);

         ByteStream stream = mConnectionHandler.Allocate(data_size);

         // Order matters: the stub skips the module byte, reads the function id, then decodes the
         // sensor and the thresholds in this order.
         IntMarshaller.Encode(stream.Writer, StubId, mConnectionHandler);
         ByteMarshaller.Encode(stream.Writer, mModuleId, mConnectionHandler);
         IntMarshaller.Encode(stream.Writer, (int)FunctionID.PROCEDURECONFIGURATIONLISTENER_PROCEDURE_CONFIGURATION_CHANGED, mConnectionHandler );
         SensorTypeMarshaller.Encode(stream.Writer, sensor, mConnectionHandler);
         ProcedureConfigurationThresholdsMarshaller.Encode(stream.Writer, procedureConfiguration, mConnectionHandler, mBrokers);
         // These calls return nothing, so the reply is only released.
         ByteStream received = mConnectionHandler.Send(stream, true);

         mConnectionHandler.Free(received);

         // Keeps the proxy reachable until the call has finished, so the finalizer cannot release
         // its references while the request is in flight.
         GC.KeepAlive(this);
      }

      /// <summary>
      /// Same layout as ProcedureConfigurationChanged, with its own function id and the
      /// measurement-accuracy thresholds marshaller.
      /// </summary>
      public void MeasurementAccuracyThresholdsChanged( SensorType sensor, MeasurementAccuracyThresholds measurementAccuracy )
      {
         const int static_data_size = 4 + 5;
         int data_size = static_data_size;
         data_size += SensorTypeMarshaller.SizeOf(sensor);
         data_size += MeasurementAccuracyThresholdsMarshaller.SizeOf(measurementAccuracy);

         ByteStream stream = mConnectionHandler.Allocate(data_size);

         IntMarshaller.Encode(stream.Writer, StubId, mConnectionHandler);
         ByteMarshaller.Encode(stream.Writer, mModuleId, mConnectionHandler);
         IntMarshaller.Encode(stream.Writer, (int)FunctionID.PROCEDURECONFIGURATIONLISTENER_MEASUREMENT_ACCURACY_THRESHOLDS_CHANGED, mConnectionHandler );
         SensorTypeMarshaller.Encode(stream.Writer, sensor, mConnectionHandler);
         MeasurementAccuracyThresholdsMarshaller.Encode(stream.Writer, measurementAccuracy, mConnectionHandler, mBrokers);
         ByteStream received = mConnectionHandler.Send(stream, true);

         mConnectionHandler.Free(received);

         GC.KeepAlive(this);
      }

      /// <summary>
      /// Same layout again, carrying the pure paperwhite CMYK thresholds under their own function
      /// id.
      /// </summary>
      public void PurePaperwhiteCmykThresholdsChanged( SensorType sensor, PurePaperwhiteCmykThresholds purePaperwhiteCmyk )
      {
         const int static_data_size = 4 + 5;
         int data_size = static_data_size;
         data_size += SensorTypeMarshaller.SizeOf(sensor);
         data_size += PurePaperwhiteCmykThresholdsMarshaller.SizeOf(purePaperwhiteCmyk);

         ByteStream stream = mConnectionHandler.Allocate(data_size);

         IntMarshaller.Encode(stream.Writer, StubId, mConnectionHandler);
         ByteMarshaller.Encode(stream.Writer, mModuleId, mConnectionHandler);
         IntMarshaller.Encode(stream.Writer, (int)FunctionID.PROCEDURECONFIGURATIONLISTENER_PURE_PAPERWHITE_CMYK_THRESHOLDS_CHANGED, mConnectionHandler );
         SensorTypeMarshaller.Encode(stream.Writer, sensor, mConnectionHandler);
         PurePaperwhiteCmykThresholdsMarshaller.Encode(stream.Writer, purePaperwhiteCmyk, mConnectionHandler, mBrokers);
         ByteStream received = mConnectionHandler.Send(stream, true);

         mConnectionHandler.Free(received);

         GC.KeepAlive(this);
      }

    }
}
