/*
 * Serializes a procedure thresholds record made of two required nested records and one optional
 * one, handing each to its own marshaller. A one-byte presence flag comes before the optional
 * record: Encode writes it, SizeOf counts it and Decode consumes it, always after the two required
 * records. The connection and brokers arguments are passed through unchanged to the nested
 * marshallers.
 */
using Ixvera.Proglibs.Dus;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    public static class ProcedureConfigurationThresholdsMarshaller
    {
        public static int SizeOf(ProcedureConfigurationThresholds value)
        {
            var size = 0;
            size += MeasurementAccuracyThresholdsMarshaller.SizeOf(value.MeasurementAccuracyThresholds);
            size += PurePaperwhiteCmykThresholdsMarshaller.SizeOf(value.PurePaperwhiteCmykThresholds);
            // BinaryWriter.Write(bool) emits a single byte, so the flag is counted whether or not
            // the optional record follows. For example, with it null the total is the two required
            // sizes plus 1.
            size++; // add one for the null check
            if (value.G7GrayscaleComplianceTresholds != null)
                size += G7GrayscaleComplianceTresholdsMarshaller.SizeOf(value.G7GrayscaleComplianceTresholds);
            return size;
        }

        public static void Encode(System.IO.BinaryWriter toSend, ProcedureConfigurationThresholds item, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            var MeasurementAccuracyThresholds = item.MeasurementAccuracyThresholds;
            // The required parts are asserted non-null before encoding, while the optional one
            // below is marked with a flag instead.
            Dus.Assert(MeasurementAccuracyThresholds != null, "Marshalling error: Non-optional element 'item.MeasurementAccuracyThresholds' in struct 'ProcedureConfigurationThresholds' is null!");
            MeasurementAccuracyThresholdsMarshaller.Encode(toSend, MeasurementAccuracyThresholds, ch, brokers);
            var PurePaperwhiteCmykThresholds = item.PurePaperwhiteCmykThresholds;
            Dus.Assert(PurePaperwhiteCmykThresholds != null, "Marshalling error: Non-optional element 'item.PurePaperwhiteCmykThresholds' in struct 'ProcedureConfigurationThresholds' is null!");
            PurePaperwhiteCmykThresholdsMarshaller.Encode(toSend, PurePaperwhiteCmykThresholds, ch, brokers);
            var G7GrayscaleComplianceTresholds = item.G7GrayscaleComplianceTresholds;
            toSend.Write(G7GrayscaleComplianceTresholds != null);
            if (G7GrayscaleComplianceTresholds != null)
            {
                G7GrayscaleComplianceTresholdsMarshaller.Encode(toSend, G7GrayscaleComplianceTresholds, ch, brokers);
            }
        }

        public static ProcedureConfigurationThresholds Decode(System.IO.BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            var obj = new ProcedureConfigurationThresholds();
            obj.MeasurementAccuracyThresholds = MeasurementAccuracyThresholdsMarshaller.Decode(data, ch, brokers);
            obj.PurePaperwhiteCmykThresholds = PurePaperwhiteCmykThresholdsMarshaller.Decode(data, ch, brokers);
            // When the flag is false, the property keeps its constructor default and no bytes of
            // the optional record are read.
            if (data.ReadBoolean())
            {
                obj.G7GrayscaleComplianceTresholds = G7GrayscaleComplianceTresholdsMarshaller.Decode(data, ch, brokers);
            }
            return obj;    
        }
    }
}
