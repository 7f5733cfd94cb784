/*
 * Each field goes through its own marshaller, and SizeOf, Encode and Decode follow one order so a
 * buffer allocated from SizeOf is written exactly full.
 */
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// Writes ImageTrapPlacement, TrapEndStyle, TrapJoinStyle, in that order.
    /// </summary>
    public static class TrappingSettingsMarshaller
    {
        public static int SizeOf(TrappingSettings value)
        {
            var size = 0;
            size += ImageTrapPlacementMarshaller.SizeOf(value.ImageTrapPlacement);
            size += TrapEndStyleMarshaller.SizeOf(value.TrapEndStyle);
            // TrapEndStyle and TrapJoinStyle take 4 bytes each, so the total is 8 plus the
            // placement's size.
            size += TrapJoinStyleMarshaller.SizeOf(value.TrapJoinStyle);
            return size;
        }

        public static void Encode(System.IO.BinaryWriter toSend, TrappingSettings item, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            ImageTrapPlacementMarshaller.Encode(toSend, item.ImageTrapPlacement, ch);
            TrapEndStyleMarshaller.Encode(toSend, item.TrapEndStyle, ch);
            TrapJoinStyleMarshaller.Encode(toSend, item.TrapJoinStyle, ch);
        }

        public static TrappingSettings Decode(System.IO.BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            var obj = new TrappingSettings();
            obj.ImageTrapPlacement = ImageTrapPlacementMarshaller.Decode(data, ch);
            // Each enum is cast from the Int32 read, so an unknown number comes back as an
            // undefined enum value rather than failing.
            obj.TrapEndStyle = TrapEndStyleMarshaller.Decode(data, ch);
            obj.TrapJoinStyle = TrapJoinStyleMarshaller.Decode(data, ch);
            return obj;
        }
    }
}
