/*
 * Moves a ColorMappingGroupUpdateResult across a binary stream as a result code followed by an
 * integer Id, with sizing, writing and reading all using the same field order.
 */
using Ixvera.Proglibs.Ipc2;
namespace Ixvera.IFace.Colori
{
    public static class ColorMappingGroupUpdateResultMarshaller
    {
        public static int SizeOf(ColorMappingGroupUpdateResult value)
        {
            // The size is the sum of the two field sizes and has to match what Encode writes.
            return 0 + ColorMappingGroupUpdateResultCodeMarshaller.SizeOf(value.ResultCode) + IntMarshaller.SizeOf(value.Id);
        }

        public static void Encode(System.IO.BinaryWriter toSend, ColorMappingGroupUpdateResult item, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            // The result code goes first, and Decode reads it back in that position.
            ColorMappingGroupUpdateResultCodeMarshaller.Encode(toSend, item.ResultCode, ch);
            IntMarshaller.Encode(toSend, item.Id, ch);

        }

        public static ColorMappingGroupUpdateResult Decode(System.IO.BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            // Initializer members are evaluated top to bottom, so this read order mirrors Encode.
            return new ColorMappingGroupUpdateResult()
            {
            	ResultCode = ColorMappingGroupUpdateResultCodeMarshaller.Decode(data, ch),
            	Id = IntMarshaller.Decode(data, ch),
            
            };
        }

    }
}
