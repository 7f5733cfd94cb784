/*
 * Converts a ColorMappingCopyResult to and from a binary stream by passing its result code and
 * then its integer Id to their own marshallers.
 */
using Ixvera.Proglibs.Ipc2;
namespace Ixvera.IFace.Colori
{
    public static class ColorMappingCopyResultMarshaller
    {
        public static int SizeOf(ColorMappingCopyResult value)
        {
            // The encoded length is the sum of both field sizes, so it has to change whenever
            // Encode changes.
            return 0 + ColorMappingCopyResultCodeMarshaller.SizeOf(value.ResultCode) + IntMarshaller.SizeOf(value.Id);
        }

        public static void Encode(System.IO.BinaryWriter toSend, ColorMappingCopyResult item, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            ColorMappingCopyResultCodeMarshaller.Encode(toSend, item.ResultCode, ch);
            IntMarshaller.Encode(toSend, item.Id, ch);

        }

        public static ColorMappingCopyResult Decode(System.IO.BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            // Initializer members run top to bottom, so the code is read before Id, in the order
            // Encode wrote them.
            return new ColorMappingCopyResult()
            {
            	ResultCode = ColorMappingCopyResultCodeMarshaller.Decode(data, ch),
            	Id = IntMarshaller.Decode(data, ch),
            
            };
        }

    }
}
