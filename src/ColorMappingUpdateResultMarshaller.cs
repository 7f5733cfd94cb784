/*
 * Converts a ColorMappingUpdateResult to and from a binary stream by handing each field to its own
 * marshaller. SizeOf, Encode and Decode all visit ResultCode and then Id, so data written by one
 * side can only be read back correctly while all three keep that order.
 */
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// Writes ResultCode, Id, in that order.
    /// </summary>
    public static class ColorMappingUpdateResultMarshaller
    {
        /// <summary>
        /// Adds up the encoded length of the same two fields Encode writes, so a field added to one
        /// method must be added to the others.
        /// </summary>
        public static int SizeOf(ColorMappingUpdateResult value)
        {
            var size = 0;
            size += ColorMappingUpdateResultCodeMarshaller.SizeOf(value.ResultCode);
            size += IntMarshaller.SizeOf(value.Id);
            return size;
        }

        public static void Encode(System.IO.BinaryWriter toSend, ColorMappingUpdateResult item, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            ColorMappingUpdateResultCodeMarshaller.Encode(toSend, item.ResultCode, ch);
            IntMarshaller.Encode(toSend, item.Id, ch);
        }

        /// <summary>
        /// Creates a new result and fills ResultCode and then Id, reading in the same order Encode
        /// wrote them.
        /// </summary>
        public static ColorMappingUpdateResult Decode(System.IO.BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            var obj = new ColorMappingUpdateResult();
            obj.ResultCode = ColorMappingUpdateResultCodeMarshaller.Decode(data, ch);
            obj.Id = IntMarshaller.Decode(data, ch);
            return obj;
        }
    }
}
