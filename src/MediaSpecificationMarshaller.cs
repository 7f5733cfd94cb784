/*
 * Converts a MediaSpecification to and from a binary stream as its single Name string, so its
 * encoded size is simply that string's size.
 */
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// Writes Name, in that order.
    /// </summary>
    public static class MediaSpecificationMarshaller
    {
        public static int SizeOf(MediaSpecification value)
        {
            var size = 0;
            size += StringMarshaller.SizeOf(value.Name);
            return size;
        }

        public static void Encode(System.IO.BinaryWriter toSend, MediaSpecification item, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            StringMarshaller.Encode(toSend, item.Name, ch);
        }

        public static MediaSpecification Decode(System.IO.BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            var obj = new MediaSpecification();
            // Fills a new object with only the name read from the stream.
            obj.Name = StringMarshaller.Decode(data, ch);
            return obj;
        }
    }
}
