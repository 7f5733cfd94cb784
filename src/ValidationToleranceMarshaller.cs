/*
 * Converts a validation tolerance to and from a binary stream as two integers, Value then
 * NumberOfDecimals. SizeOf returns their combined encoded size.
 */
using Ixvera.Proglibs.Dus;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    public static class ValidationToleranceMarshaller
    {
        public static int SizeOf(ValidationTolerance value)
        {
            var size = 0;
            size += IntMarshaller.SizeOf(value.Value);
            size += IntMarshaller.SizeOf(value.NumberOfDecimals);
            return size;
        }

        public static void Encode(System.IO.BinaryWriter toSend, ValidationTolerance item, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            IntMarshaller.Encode(toSend, item.Value, ch);
            IntMarshaller.Encode(toSend, item.NumberOfDecimals, ch);
        }

        public static ValidationTolerance Decode(System.IO.BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            var obj = new ValidationTolerance();
            // Value is read first to match Encode. Swapping the two reads would silently exchange
            // the fields, since both go through IntMarshaller.
            obj.Value = IntMarshaller.Decode(data, ch);
            obj.NumberOfDecimals = IntMarshaller.Decode(data, ch);
            return obj;    
        }
    }
}
