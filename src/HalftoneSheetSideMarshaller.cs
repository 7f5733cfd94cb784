/*
 * Converts a HalftoneSheetSide to and from a binary stream as the Halftone string followed by the
 * SheetSide value. SizeOf, Encode and Decode all use this order, and the reader must consume the
 * string first to reach the side.
 */
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// Writes Halftone, SheetSide, in that order.
    /// </summary>
    public static class HalftoneSheetSideMarshaller
    {
        public static int SizeOf(HalftoneSheetSide value)
        {
            var size = 0;
            size += StringMarshaller.SizeOf(value.Halftone);
            size += SheetSideMarshaller.SizeOf(value.SheetSide);
            return size;
        }

        public static void Encode(System.IO.BinaryWriter toSend, HalftoneSheetSide item, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            StringMarshaller.Encode(toSend, item.Halftone, ch);
            SheetSideMarshaller.Encode(toSend, item.SheetSide, ch);
        }

        public static HalftoneSheetSide Decode(System.IO.BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            var obj = new HalftoneSheetSide();
            // Reads the halftone string first because Encode writes it first; the sheet side
            // follows it.
            obj.Halftone = StringMarshaller.Decode(data, ch);
            obj.SheetSide = SheetSideMarshaller.Decode(data, ch);
            return obj;
        }
    }
}
