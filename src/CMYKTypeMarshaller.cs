/*
 * Packs the four double components of a CMYKType one after another and reads them back into a new
 * object. SizeOf sums the same four DoubleMarshaller sizes, and CMYKContextMarshaller uses this
 * class for its Cmyk field.
 */
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// Writes C, M, Y, K, in that order.
    /// </summary>
    public static class CMYKTypeMarshaller
    {
        public static int SizeOf(CMYKType value)
        {
            // A null value throws as soon as its C member is read.
            var size = 0;
            size += DoubleMarshaller.SizeOf(value.C);
            size += DoubleMarshaller.SizeOf(value.M);
            size += DoubleMarshaller.SizeOf(value.Y);
            size += DoubleMarshaller.SizeOf(value.K);
            return size;
        }

        public static void Encode(System.IO.BinaryWriter toSend, CMYKType item, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            DoubleMarshaller.Encode(toSend, item.C, ch);
            DoubleMarshaller.Encode(toSend, item.M, ch);
            DoubleMarshaller.Encode(toSend, item.Y, ch);
            DoubleMarshaller.Encode(toSend, item.K, ch);
        }

        public static CMYKType Decode(System.IO.BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            var obj = new CMYKType();
            // The order matches Encode; swapping two lines would quietly exchange channels, since
            // all four have the same type.
            obj.C = DoubleMarshaller.Decode(data, ch);
            obj.M = DoubleMarshaller.Decode(data, ch);
            obj.Y = DoubleMarshaller.Decode(data, ch);
            obj.K = DoubleMarshaller.Decode(data, ch);
            return obj;
        }
    }
}
