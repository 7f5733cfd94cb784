/*
 * Converts an InputProfile to and from a binary stream as the ProfileType value followed by the
 * Name string. The three methods share that order, and SizeOf must count exactly what Encode
 * writes.
 */
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// Writes ProfileType, Name, in that order.
    /// </summary>
    public static class InputProfileMarshaller
    {
        public static int SizeOf(InputProfile value)
        {
            var size = 0;
            size += ProfileTypeMarshaller.SizeOf(value.ProfileType);
            size += StringMarshaller.SizeOf(value.Name);
            return size;
        }

        public static void Encode(System.IO.BinaryWriter toSend, InputProfile item, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            ProfileTypeMarshaller.Encode(toSend, item.ProfileType, ch);
            StringMarshaller.Encode(toSend, item.Name, ch);
        }

        public static InputProfile Decode(System.IO.BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            var obj = new InputProfile();
            obj.ProfileType = ProfileTypeMarshaller.Decode(data, ch);
            // Name is read after ProfileType because Encode writes it in that order.
            obj.Name = StringMarshaller.Decode(data, ch);
            return obj;
        }
    }
}
