/*
 * Serializes a named set of curve control points: the name as a string, then the C, M, Y and K
 * point lists through CurveControlPointsMarshaller. Decode reads the five parts back in the same
 * order into a new object, and SizeOf adds up the same five parts.
 */
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// Writes Name, C, M, Y, K, in that order.
    /// </summary>
    public static class CmykCurveSettingsMarshaller
    {
        public static int SizeOf(CmykCurveSettings value)
        {
            var size = 0;
            size += StringMarshaller.SizeOf(value.Name);
            size += CurveControlPointsMarshaller.SizeOf(value.C);
            size += CurveControlPointsMarshaller.SizeOf(value.M);
            size += CurveControlPointsMarshaller.SizeOf(value.Y);
            size += CurveControlPointsMarshaller.SizeOf(value.K);
            return size;
        }

        public static void Encode(System.IO.BinaryWriter toSend, CmykCurveSettings item, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            // The name comes first in all three methods; moving it in only one would shift every
            // list read after it.
            StringMarshaller.Encode(toSend, item.Name, ch);
            CurveControlPointsMarshaller.Encode(toSend, item.C, ch, brokers);
            CurveControlPointsMarshaller.Encode(toSend, item.M, ch, brokers);
            CurveControlPointsMarshaller.Encode(toSend, item.Y, ch, brokers);
            CurveControlPointsMarshaller.Encode(toSend, item.K, ch, brokers);
        }

        public static CmykCurveSettings Decode(System.IO.BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            var obj = new CmykCurveSettings();
            obj.Name = StringMarshaller.Decode(data, ch);
            // The four channel lists share one marshaller, so a wrong order here is not caught and
            // only swaps channels.
            obj.C = CurveControlPointsMarshaller.Decode(data, ch, brokers);
            obj.M = CurveControlPointsMarshaller.Decode(data, ch, brokers);
            obj.Y = CurveControlPointsMarshaller.Decode(data, ch, brokers);
            obj.K = CurveControlPointsMarshaller.Decode(data, ch, brokers);
            return obj;
        }
    }
}
