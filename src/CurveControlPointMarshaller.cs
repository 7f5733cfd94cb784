/*
 * Converts a CurveControlPoint to and from a binary stream as its X coordinate followed by its Y
 * coordinate, each through the int marshaller. SizeOf, Encode and Decode all follow this X-then-Y
 * order.
 */
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// Writes X, Y, in that order.
    /// </summary>
    public static class CurveControlPointMarshaller
    {
        public static int SizeOf(CurveControlPoint value)
        {
            var size = 0;
            size += IntMarshaller.SizeOf(value.X);
            size += IntMarshaller.SizeOf(value.Y);
            return size;
        }

        public static void Encode(System.IO.BinaryWriter toSend, CurveControlPoint item, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            IntMarshaller.Encode(toSend, item.X, ch);
            IntMarshaller.Encode(toSend, item.Y, ch);
        }

        public static CurveControlPoint Decode(System.IO.BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            // CurveControlPoint is a struct, so new starts with X and Y at zero; both are then
            // overwritten and the filled value is returned as a copy.
            var obj = new CurveControlPoint();
            obj.X = IntMarshaller.Decode(data, ch);
            obj.Y = IntMarshaller.Decode(data, ch);
            return obj;
        }
    }
}
