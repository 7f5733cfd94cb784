/*
 * Converts an OutputProfile to and from a binary stream as the ProfileType value followed by the
 * Path string. SizeOf, Encode and Decode keep that order, which is the layout the reader expects.
 */
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// Writes ProfileType, Path, in that order.
    /// </summary>
    public static class OutputProfileMarshaller
    {
        public static int SizeOf(OutputProfile value)
        {
            var size = 0;
            size += ProfileTypeMarshaller.SizeOf(value.ProfileType);
            size += StringMarshaller.SizeOf(value.Path);
            return size;
        }

        public static void Encode(System.IO.BinaryWriter toSend, OutputProfile item, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            ProfileTypeMarshaller.Encode(toSend, item.ProfileType, ch);
            StringMarshaller.Encode(toSend, item.Path, ch);
        }

        public static OutputProfile Decode(System.IO.BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            var obj = new OutputProfile();
            obj.ProfileType = ProfileTypeMarshaller.Decode(data, ch);
            // Path is read second, matching Encode.
            obj.Path = StringMarshaller.Decode(data, ch);
            return obj;
        }
    }
}
