/*
 * Converts a Lab color to and from a binary stream as three doubles, L, A and then B, each through
 * the double marshaller. SizeOf, Encode and Decode keep that order so the components are not
 * swapped.
 */
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// Writes L, A, B, in that order.
    /// </summary>
    public static class LabMarshaller
    {
        public static int SizeOf(Lab value)
        {
            var size = 0;
            size += DoubleMarshaller.SizeOf(value.L);
            size += DoubleMarshaller.SizeOf(value.A);
            size += DoubleMarshaller.SizeOf(value.B);
            return size;
        }

        public static void Encode(System.IO.BinaryWriter toSend, Lab item, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            DoubleMarshaller.Encode(toSend, item.L, ch);
            DoubleMarshaller.Encode(toSend, item.A, ch);
            DoubleMarshaller.Encode(toSend, item.B, ch);
        }

        public static Lab Decode(System.IO.BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            // Lab is a struct, so new starts with all three components at zero before they are
            // overwritten and a copy is returned.
            var obj = new Lab();
            obj.L = DoubleMarshaller.Decode(data, ch);
            obj.A = DoubleMarshaller.Decode(data, ch);
            obj.B = DoubleMarshaller.Decode(data, ch);
            return obj;
        }
    }
}
