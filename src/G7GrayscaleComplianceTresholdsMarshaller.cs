/*
 * Converts a grayscale-compliance thresholds record to and from a binary stream as one text field
 * followed by six floating-point fields. It also reports how many bytes that encoding takes.
 * SizeOf, Encode and Decode walk the fields in the same fixed order, and that order alone defines
 * the byte layout.
 */
using Ixvera.Proglibs.Dus;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    public static class G7GrayscaleComplianceTresholdsMarshaller
    {
        public static int SizeOf(G7GrayscaleComplianceTresholds value)
        {
            // The total is the sum of the per-field sizes. The string's share depends on its
            // content, while the six doubles add a constant part.
            var size = 0;
            size += StringMarshaller.SizeOf(value.Description);
            size += DoubleMarshaller.SizeOf(value.AvgDeltaLK);
            size += DoubleMarshaller.SizeOf(value.AvgDeltaLCmy);
            size += DoubleMarshaller.SizeOf(value.AvgDeltaChCmy);
            size += DoubleMarshaller.SizeOf(value.MaxDeltaLK);
            size += DoubleMarshaller.SizeOf(value.MaxDeltaLCmy);
            size += DoubleMarshaller.SizeOf(value.MaxDeltaChCmy);
            return size;
        }

        public static void Encode(System.IO.BinaryWriter toSend, G7GrayscaleComplianceTresholds item, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            StringMarshaller.Encode(toSend, item.Description, ch);
            DoubleMarshaller.Encode(toSend, item.AvgDeltaLK, ch);
            DoubleMarshaller.Encode(toSend, item.AvgDeltaLCmy, ch);
            DoubleMarshaller.Encode(toSend, item.AvgDeltaChCmy, ch);
            DoubleMarshaller.Encode(toSend, item.MaxDeltaLK, ch);
            DoubleMarshaller.Encode(toSend, item.MaxDeltaLCmy, ch);
            DoubleMarshaller.Encode(toSend, item.MaxDeltaChCmy, ch);
        }

        public static G7GrayscaleComplianceTresholds Decode(System.IO.BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            var obj = new G7GrayscaleComplianceTresholds();
            // Reads must follow exactly the order Encode writes; swapping two lines here shifts
            // later values into the wrong fields without any error.
            obj.Description = StringMarshaller.Decode(data, ch);
            obj.AvgDeltaLK = DoubleMarshaller.Decode(data, ch);
            obj.AvgDeltaLCmy = DoubleMarshaller.Decode(data, ch);
            obj.AvgDeltaChCmy = DoubleMarshaller.Decode(data, ch);
            obj.MaxDeltaLK = DoubleMarshaller.Decode(data, ch);
            obj.MaxDeltaLCmy = DoubleMarshaller.Decode(data, ch);
            obj.MaxDeltaChCmy = DoubleMarshaller.Decode(data, ch);
            return obj;    
        }
    }
}
