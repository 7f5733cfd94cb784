/*
 * Encodes and decodes a ColorMappingRemoveResult as its result code followed by its integer Id,
 * and works out its encoded size; the Interface alias names the brokers parameter type.
 */
using Ixvera.Proglibs.Ipc2;
using Interface = Ixvera.IFace.Colori.IInterfaceBrokers;
namespace Ixvera.IFace.Colori
{
    public static class ColorMappingRemoveResultMarshaller
    {
        public static int SizeOf(ColorMappingRemoveResult value)
        {
            // The length is both field sizes added together, so it must stay in line with Encode.
            return 0 + ColorMappingRemoveResultCodeMarshaller.SizeOf(value.ResultCode) + IntMarshaller.SizeOf(value.Id);
        }

        public static void Encode(System.IO.BinaryWriter toSend, ColorMappingRemoveResult item, ConnectionHandler ch, Interface brokers)
        {
            // Field order here sets the wire layout that Decode reads back.
            ColorMappingRemoveResultCodeMarshaller.Encode(toSend, item.ResultCode, ch);
            IntMarshaller.Encode(toSend, item.Id, ch);

        }

        public static ColorMappingRemoveResult Decode(System.IO.BinaryReader data, ConnectionHandler ch, Interface brokers)
        {
            // The initializer evaluates in written order, so the result code is consumed before
            // Id, as Encode wrote them.
            return new ColorMappingRemoveResult()
            {
            	ResultCode = ColorMappingRemoveResultCodeMarshaller.Decode(data, ch),
            	Id = IntMarshaller.Decode(data, ch),
            
            };
        }

    }
}
