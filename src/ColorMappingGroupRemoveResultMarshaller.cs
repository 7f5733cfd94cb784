/*
 * Reads and writes a ColorMappingGroupRemoveResult as two fields, the result code and then the
 * integer Id, with each field handled by its own marshaller.
 */
using Ixvera.Proglibs.Ipc2;
namespace Ixvera.IFace.Colori
{
    public static class ColorMappingGroupRemoveResultMarshaller
    {
        public static int SizeOf(ColorMappingGroupRemoveResult value)
        {
            // Adds the sizes of the two encoded fields, which lets a caller know the message
            // length before writing.
            return 0 + ColorMappingGroupRemoveResultCodeMarshaller.SizeOf(value.ResultCode) + IntMarshaller.SizeOf(value.Id);
        }

        public static void Encode(System.IO.BinaryWriter toSend, ColorMappingGroupRemoveResult item, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            // Writes the code first; Decode depends on this order.
            ColorMappingGroupRemoveResultCodeMarshaller.Encode(toSend, item.ResultCode, ch);
            IntMarshaller.Encode(toSend, item.Id, ch);

        }

        public static ColorMappingGroupRemoveResult Decode(System.IO.BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            // The object initializer runs in written order, so the fields are read back in the
            // sequence Encode wrote them.
            return new ColorMappingGroupRemoveResult()
            {
            	ResultCode = ColorMappingGroupRemoveResultCodeMarshaller.Decode(data, ch),
            	Id = IntMarshaller.Decode(data, ch),
            
            };
        }

    }
}
