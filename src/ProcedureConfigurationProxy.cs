using System;
using Ixvera.Proglibs.Dus;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori {
/// <internal />
	internal class ProcedureConfigurationProxy : IProcedureConfiguration, IProxy {
		/// <summary>
		/// Set once by ReleaseReferences under lock(this), so the finalizer and a second explicit
		/// release cannot both send REMOVE_REF.
		/// </summary>
		private bool mDisposed;
		private ConnectionHandler mConnectionHandler;
		public int StubId { get; }
		private byte mModuleId;
		private readonly IInterfaceBrokers mBrokers;
		/// <summary>
		/// Starts at 1 for the hand-out that created the proxy; each reuse adds one, and the total
		/// is what the remote stub is told to drop.
		/// </summary>
		private int mReferenceCount = 1;

		internal ProcedureConfigurationProxy(int stubId, ConnectionHandler connectionHandler, IInterfaceBrokers brokers) {
			this.StubId = stubId;
			this.mConnectionHandler = connectionHandler;
			mBrokers = brokers;
			// Index of "colori" in the connection's module list, matched without regard to case;
			// an unknown name fails the Assert, so the constructor throws.
			mModuleId = mConnectionHandler.GetModuleId("colori");
		}

		~ProcedureConfigurationProxy() {
			// An exception escaping a finalizer ends the process, so any failure in scheduling the
			// release is swallowed.
			try{
				if (!mDisposed) {
					// Run on the thread pool, so the finalizer thread never waits for the peer's reply.
					System.Threading.Tasks.Task.Run(ReleaseReferences);
				}
			}
			catch (Exception) {}
		}

		public void ReleaseReferences() {
			lock (this) {
				// A second call, or the finalizer after an explicit release, returns here without
				// sending anything.
				if (mDisposed) return;
				mDisposed = true;
			}
			// Before the count is read: the handler raises a reused proxy's count under its own lock,
			// which RemoveProxy takes, so no reference joins the count after it is sent.
			mConnectionHandler.RemoveProxy(StubId);

			// Without a connection nothing is sent, but mDisposed stays set, so the release is
			// never retried.
			if (mConnectionHandler.IsConnected) {
				// 13 = stub id 4 + module id 1 + function id 4 + count 4; the stream must be
				// written full before Send accepts it.
				ByteStream b = mConnectionHandler.Allocate(13);
				IntMarshaller.Encode(b.Writer, StubId, mConnectionHandler);
				ByteMarshaller.Encode(b.Writer, mModuleId, mConnectionHandler);
				IntMarshaller.Encode(b.Writer, (int)FunctionID.PROCEDURECONFIGURATION__REMOVE_REF, mConnectionHandler);
				IntMarshaller.Encode(b.Writer, mReferenceCount, mConnectionHandler);
				// Waits for the stub's empty acknowledgement; a null reply from a lost connection
				// goes to Free, which ignores null.
				ByteStream bRet = mConnectionHandler.Send(b,true);
				mConnectionHandler.Free(bRet);
			}
		}
		public void IncreaseReferenceCount() {
			lock (this) {
				mReferenceCount++;
			}
		}

		public void Subscribe(string client, IProcedureConfigurationListener listener) {
			// 8+1 is the header: stub id and function id at 4 bytes each, plus the 1-byte module
			// id.
			int cSizeMethodParams = 8+1;
			cSizeMethodParams += StringMarshaller.SizeOf(client);
			cSizeMethodParams += ProcedureConfigurationListenerMarshaller.SizeOf(listener);
			ByteStream b = mConnectionHandler.Allocate(cSizeMethodParams);
			IntMarshaller.Encode(b.Writer, StubId, mConnectionHandler);
			ByteMarshaller.Encode(b.Writer, mModuleId, mConnectionHandler);
			IntMarshaller.Encode(b.Writer, (int)FunctionID.PROCEDURECONFIGURATION_SUBSCRIBE, mConnectionHandler);
			StringMarshaller.Encode(b.Writer, client, mConnectionHandler);
			ProcedureConfigurationListenerMarshaller.Encode(b.Writer, listener, mConnectionHandler, mBrokers);
			// Waits for the reply even though nothing is returned; if the connection is lost, Send
			// gives null and the call ends without error.
			ByteStream bRet = mConnectionHandler.Send(b,true);
			mConnectionHandler.Free(bRet);
			// Keeps the listener and the proxy reachable until the reply is in; otherwise the
			// proxy's finalizer could release the remote stub while the call is still running.
			GC.KeepAlive(listener);
			GC.KeepAlive(this);
		}

		public void Unsubscribe(IProcedureConfigurationListener listener) {
			int cSizeMethodParams = 8+1;
			cSizeMethodParams += ProcedureConfigurationListenerMarshaller.SizeOf(listener);
			ByteStream b = mConnectionHandler.Allocate(cSizeMethodParams);
			IntMarshaller.Encode(b.Writer, StubId, mConnectionHandler);
			ByteMarshaller.Encode(b.Writer, mModuleId, mConnectionHandler);
			IntMarshaller.Encode(b.Writer, (int)FunctionID.PROCEDURECONFIGURATION_UNSUBSCRIBE, mConnectionHandler);
			ProcedureConfigurationListenerMarshaller.Encode(b.Writer, listener, mConnectionHandler, mBrokers);
			// As in Subscribe, a lost connection makes this call end quietly rather than fail.
			ByteStream bRet = mConnectionHandler.Send(b,true);
			mConnectionHandler.Free(bRet);
			GC.KeepAlive(listener);
			GC.KeepAlive(this);
		}

		public ProcedureConfigurationThresholds GetProcedureConfiguration(SensorType sensor) {
			int cSizeMethodParams = 8+1;
			cSizeMethodParams += SensorTypeMarshaller.SizeOf(sensor);
			ByteStream b = mConnectionHandler.Allocate(cSizeMethodParams);
			IntMarshaller.Encode(b.Writer, StubId, mConnectionHandler);
			ByteMarshaller.Encode(b.Writer, mModuleId, mConnectionHandler);
			IntMarshaller.Encode(b.Writer, (int)FunctionID.PROCEDURECONFIGURATION_GET_PROCEDURE_CONFIGURATION, mConnectionHandler);
			SensorTypeMarshaller.Encode(b.Writer, sensor, mConnectionHandler);
			ByteStream bRet = mConnectionHandler.Send(b,true);
			// Send returns null when the connection drops; with no result to decode, the Assert
			// throws with this message instead.
			Dus.Assert(bRet != null, "The connection was lost unexpectedly during method call but 'ProcedureConfiguration.GetProcedureConfiguration' has a return value or out params!");
			// The reply holds only the encoded thresholds, read from its first byte.
			ProcedureConfigurationThresholds ret = ProcedureConfigurationThresholdsMarshaller.Decode(bRet.Reader, mConnectionHandler, mBrokers);
			mConnectionHandler.Free(bRet);
			GC.KeepAlive(this);
			return ret;
		}

		public bool UpdateMeasurementAccuracyThresholds(SensorType sensor, MeasurementAccuracyThresholds measurementAccuracy) {
			int cSizeMethodParams = 8+1;
			cSizeMethodParams += SensorTypeMarshaller.SizeOf(sensor);
			cSizeMethodParams += MeasurementAccuracyThresholdsMarshaller.SizeOf(measurementAccuracy);
			ByteStream b = mConnectionHandler.Allocate(cSizeMethodParams);
			IntMarshaller.Encode(b.Writer, StubId, mConnectionHandler);
			ByteMarshaller.Encode(b.Writer, mModuleId, mConnectionHandler);
			IntMarshaller.Encode(b.Writer, (int)FunctionID.PROCEDURECONFIGURATION_UPDATE_MEASUREMENT_ACCURACY_THRESHOLDS, mConnectionHandler);
			SensorTypeMarshaller.Encode(b.Writer, sensor, mConnectionHandler);
			MeasurementAccuracyThresholdsMarshaller.Encode(b.Writer, measurementAccuracy, mConnectionHandler, mBrokers);
			ByteStream bRet = mConnectionHandler.Send(b,true);
			Dus.Assert(bRet != null, "The connection was lost unexpectedly during method call but 'ProcedureConfiguration.UpdateMeasurementAccuracyThresholds' has a return value or out params!");
			// The stub's boolean result, encoded in one byte.
			bool ret = BoolMarshaller.Decode(bRet.Reader, mConnectionHandler);
			mConnectionHandler.Free(bRet);
			GC.KeepAlive(this);
			return ret;
		}

		/// <summary>
		/// Same request layout as UpdateMeasurementAccuracyThresholds, with its own function id and
		/// argument marshaller.
		/// </summary>
		public bool UpdatePurePaperwhiteCmykThresholds(SensorType sensor, PurePaperwhiteCmykThresholds purePaperwhiteCmyk) {
			int cSizeMethodParams = 8+1;
			cSizeMethodParams += SensorTypeMarshaller.SizeOf(sensor);
			cSizeMethodParams += PurePaperwhiteCmykThresholdsMarshaller.SizeOf(purePaperwhiteCmyk);
			ByteStream b = mConnectionHandler.Allocate(cSizeMethodParams);
			IntMarshaller.Encode(b.Writer, StubId, mConnectionHandler);
			ByteMarshaller.Encode(b.Writer, mModuleId, mConnectionHandler);
			IntMarshaller.Encode(b.Writer, (int)FunctionID.PROCEDURECONFIGURATION_UPDATE_PURE_PAPERWHITE_CMYK_THRESHOLDS, mConnectionHandler);
			SensorTypeMarshaller.Encode(b.Writer, sensor, mConnectionHandler);
			PurePaperwhiteCmykThresholdsMarshaller.Encode(b.Writer, purePaperwhiteCmyk, mConnectionHandler, mBrokers);
			ByteStream bRet = mConnectionHandler.Send(b,true);
			Dus.Assert(bRet != null, "The connection was lost unexpectedly during method call but 'ProcedureConfiguration.UpdatePurePaperwhiteCmykThresholds' has a return value or out params!");
			bool ret = BoolMarshaller.Decode(bRet.Reader, mConnectionHandler);
			mConnectionHandler.Free(bRet);
			GC.KeepAlive(this);
			return ret;
		}
	}
}
