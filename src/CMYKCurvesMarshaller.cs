/*
 * Serializes the four ink curves of a CMYKCurves by passing each list to CurveMarshaller, and
 * decodes them into a new object in the same C, M, Y, K order. SizeOf must total exactly what
 * Encode writes, so a new channel has to go into all three methods at the same place.
 */
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// Writes C, M, Y, K, in that order.
    /// </summary>
    public static class CMYKCurvesMarshaller
    {
        public static int SizeOf(CMYKCurves value)
        {
            var size = 0;
            size += CurveMarshaller.SizeOf(value.C);
            size += CurveMarshaller.SizeOf(value.M);
            size += CurveMarshaller.SizeOf(value.Y);
            size += CurveMarshaller.SizeOf(value.K);
            return size;
        }

        public static void Encode(System.IO.BinaryWriter toSend, CMYKCurves item, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            CurveMarshaller.Encode(toSend, item.C, ch, brokers);
            CurveMarshaller.Encode(toSend, item.M, ch, brokers);
            CurveMarshaller.Encode(toSend, item.Y, ch, brokers);
            CurveMarshaller.Encode(toSend, item.K, ch, brokers);
        }

        public static CMYKCurves Decode(System.IO.BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            var obj = new CMYKCurves();
            // Reading in any other order would give each channel its neighbour's curve.
            obj.C = CurveMarshaller.Decode(data, ch, brokers);
            obj.M = CurveMarshaller.Decode(data, ch, brokers);
            obj.Y = CurveMarshaller.Decode(data, ch, brokers);
            obj.K = CurveMarshaller.Decode(data, ch, brokers);
            return obj;
        }
    }
}
