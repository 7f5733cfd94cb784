/*
 * Converts a paper-white and CMYK thresholds record to and from a binary stream as one text field
 * followed by five floating-point fields. SizeOf gives the byte count of that layout. Encode and
 * Decode share one fixed field order: Description, Paperwhite, C, M, Y, K.
 */
using Ixvera.Proglibs.Dus;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    public static class PurePaperwhiteCmykThresholdsMarshaller
    {
        public static int SizeOf(PurePaperwhiteCmykThresholds value)
        {
            // The total is the sum of the field sizes. Only the Description term can vary between
            // records, since the five doubles add the same amount each time.
            var size = 0;
            size += StringMarshaller.SizeOf(value.Description);
            size += DoubleMarshaller.SizeOf(value.Paperwhite);
            size += DoubleMarshaller.SizeOf(value.C);
            size += DoubleMarshaller.SizeOf(value.M);
            size += DoubleMarshaller.SizeOf(value.Y);
            size += DoubleMarshaller.SizeOf(value.K);
            return size;
        }

        public static void Encode(System.IO.BinaryWriter toSend, PurePaperwhiteCmykThresholds item, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            StringMarshaller.Encode(toSend, item.Description, ch);
            DoubleMarshaller.Encode(toSend, item.Paperwhite, ch);
            DoubleMarshaller.Encode(toSend, item.C, ch);
            DoubleMarshaller.Encode(toSend, item.M, ch);
            DoubleMarshaller.Encode(toSend, item.Y, ch);
            DoubleMarshaller.Encode(toSend, item.K, ch);
        }

        public static PurePaperwhiteCmykThresholds Decode(System.IO.BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            var obj = new PurePaperwhiteCmykThresholds();
            // The order must mirror Encode exactly, because the stream carries no field names to
            // realign a misordered read.
            obj.Description = StringMarshaller.Decode(data, ch);
            obj.Paperwhite = DoubleMarshaller.Decode(data, ch);
            obj.C = DoubleMarshaller.Decode(data, ch);
            obj.M = DoubleMarshaller.Decode(data, ch);
            obj.Y = DoubleMarshaller.Decode(data, ch);
            obj.K = DoubleMarshaller.Decode(data, ch);
            return obj;    
        }
    }
}
