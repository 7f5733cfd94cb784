/*
 * Serializes PurePaperwhiteCmyk as its single Cmyk field, handing size, write and read to
 * CMYKMarshaller; brokers is not passed on.
 */
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// Writes Cmyk, in that order.
    /// </summary>
    public static class PurePaperwhiteCmykMarshaller
    {
        public static int SizeOf(PurePaperwhiteCmyk value)
        {
            var size = 0;
            // A null item throws NullReferenceException here, before any size is known.
            size += CMYKMarshaller.SizeOf(value.Cmyk);
            return size;
        }

        public static void Encode(System.IO.BinaryWriter toSend, PurePaperwhiteCmyk item, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            CMYKMarshaller.Encode(toSend, item.Cmyk, ch);
        }

        public static PurePaperwhiteCmyk Decode(System.IO.BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            var obj = new PurePaperwhiteCmyk();
            obj.Cmyk = CMYKMarshaller.Decode(data, ch);
            return obj;
        }
    }
}
