/*
 * Server-side dispatcher for one IProcedureConfiguration instance on one connection. Receive gets
 * a request whose stub id the connection has already read. It skips the module id and switches on
 * the function id. It then decodes the arguments in the order the proxy wrote them, calls the
 * instance, and returns a reply sized exactly for the encoded result. A REMOVE_REF request instead
 * lowers the reference count through the connection, which removes the stub from its tables when
 * the count reaches zero. The connection creates stubs and raises their count each time it hands
 * one out again.
 */
using System;
using Ixvera.Proglibs.Dus;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori {
/// <internal />
	internal class ProcedureConfigurationStub : IStub {
		internal IProcedureConfiguration Instance { get; }
		public int Id { get; }
		public object Key { get; }
		private readonly byte mModuleId;
		private readonly ConnectionHandler mConnection;
		private readonly IInterfaceBrokers mBrokers;
		/// <summary>
		/// Starts at 1 for the hand-out that created the stub; the proxy side returns all of its
		/// references in one REMOVE_REF.
		/// </summary>
		private int mReferenceCount = 1;
		internal ProcedureConfigurationStub(object key, int id, ConnectionHandler ch, IInterfaceBrokers brokers, IProcedureConfiguration instance) {
			mModuleId = ch.GetModuleId("colori");
			Key = key;
			Id = id;
			mConnection = ch;
			mBrokers = brokers;
			Instance = instance;
		}

		public bool LogCall(int methodId) {
			return true;
		}

		public ByteStream Receive(ByteStream data, ConnectionHandler ch) {
			ByteStream bRet = null;

			// The module id byte is read and discarded, so the reader then stands at the function
			// id.
			ByteMarshaller.Decode(data.Reader, ch);
			int iMethod = IntMarshaller.Decode(data.Reader, ch);
			FunctionID method = (FunctionID)iMethod;
			switch (method) {
				case FunctionID.PROCEDURECONFIGURATION__REMOVE_REF : {
					int amount = IntMarshaller.Decode(data.Reader, ch);
					DecreaseReferenceCountLocked(amount);
					// An empty reply acknowledges the release, so the proxy's waiting Send can
					// return.
					bRet = ch.Allocate(0);
					ch.Free(data);
					break;
				}
				case FunctionID.PROCEDURECONFIGURATION_SUBSCRIBE : {
					string client = StringMarshaller.Decode(data.Reader, ch);
					IProcedureConfigurationListener listener = ProcedureConfigurationListenerMarshaller.Decode(data.Reader, ch, mBrokers);
					// The request is freed once its arguments are decoded, before the instance
					// runs.
					ch.Free(data);
					Instance.Subscribe(client, listener);
					bRet = ch.Allocate(0);
					break;
				}
				case FunctionID.PROCEDURECONFIGURATION_UNSUBSCRIBE : {
					IProcedureConfigurationListener listener = ProcedureConfigurationListenerMarshaller.Decode(data.Reader, ch, mBrokers);
					ch.Free(data);
					Instance.Unsubscribe(listener);
					bRet = ch.Allocate(0);
					break;
				}
				case FunctionID.PROCEDURECONFIGURATION_GET_PROCEDURE_CONFIGURATION : {
					SensorType sensor = SensorTypeMarshaller.Decode(data.Reader, ch);
					ch.Free(data);
					ProcedureConfigurationThresholds ret = Instance.GetProcedureConfiguration(sensor);
					// Sized from the result so the reply stream is written exactly full.
					bRet = ch.Allocate(ProcedureConfigurationThresholdsMarshaller.SizeOf(ret));
					ProcedureConfigurationThresholdsMarshaller.Encode(bRet.Writer, ret, ch, mBrokers);
					break;
				}
				case FunctionID.PROCEDURECONFIGURATION_UPDATE_MEASUREMENT_ACCURACY_THRESHOLDS : {
					SensorType sensor = SensorTypeMarshaller.Decode(data.Reader, ch);
					MeasurementAccuracyThresholds measurementAccuracy = MeasurementAccuracyThresholdsMarshaller.Decode(data.Reader, ch, mBrokers);
					ch.Free(data);
					bool ret = Instance.UpdateMeasurementAccuracyThresholds(sensor, measurementAccuracy);
					bRet = ch.Allocate(BoolMarshaller.SizeOf(ret));
					BoolMarshaller.Encode(bRet.Writer, ret, ch);
					break;
				}
				case FunctionID.PROCEDURECONFIGURATION_UPDATE_PURE_PAPERWHITE_CMYK_THRESHOLDS : {
					SensorType sensor = SensorTypeMarshaller.Decode(data.Reader, ch);
					PurePaperwhiteCmykThresholds purePaperwhiteCmyk = PurePaperwhiteCmykThresholdsMarshaller.Decode(data.Reader, ch, mBrokers);
					ch.Free(data);
					bool ret = Instance.UpdatePurePaperwhiteCmykThresholds(sensor, purePaperwhiteCmyk);
					bRet = ch.Allocate(BoolMarshaller.SizeOf(ret));
					BoolMarshaller.Encode(bRet.Writer, ret, ch);
					break;
				}
				default: {
					// Throws; the connection's Serve sends the message back as an error, and the
					// caller's Send rethrows it.
					Dus.Fatal("Unsupported method: " + iMethod);
					break;
				}
			}

			return bRet;
		}

		public void IncreaseReferenceCount() {
			// No lock here; the connection calls this while holding its stub table lock.
			mReferenceCount++;
		}
		public int DecreaseReferenceCount(int amount) {
			mReferenceCount -= amount;
			// Example: a count of 3 with amount 3 gives 0, and the connection drops the stub;
			// amount 4 would give -1, and the Assert throws.
			Dus.Assert(mReferenceCount >= 0, "Negative reference count");
			return mReferenceCount;
		}
		private void DecreaseReferenceCountLocked(int amount) {
			// Goes through the connection so the count changes under its stub table lock, and a
			// zero count removes the stub there.
			mConnection.DecreaseStubReferenceCount(this, amount, typeof(IProcedureConfiguration));
		}
	}
}
