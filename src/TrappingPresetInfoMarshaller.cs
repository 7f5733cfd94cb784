/*
 * SizeOf, Encode and Decode are kept in step so the buffer size matches the bytes written and
 * read.
 */
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// Writes Name, IsDefault, in that order.
    /// </summary>
    public static class TrappingPresetInfoMarshaller
    {
        public static int SizeOf(TrappingPresetInfo value)
        {
            var size = 0;
            size += StringMarshaller.SizeOf(value.Name);
            // Example: Name "Std" takes 4 + 3 = 7 bytes and IsDefault adds 1, so SizeOf returns 8.
            size += BoolMarshaller.SizeOf(value.IsDefault);
            return size;
        }

        public static void Encode(System.IO.BinaryWriter toSend, TrappingPresetInfo item, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            StringMarshaller.Encode(toSend, item.Name, ch);
            BoolMarshaller.Encode(toSend, item.IsDefault, ch);
        }

        public static TrappingPresetInfo Decode(System.IO.BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            var obj = new TrappingPresetInfo();
            obj.Name = StringMarshaller.Decode(data, ch);
            // IsDefault is read as one byte directly after the string.
            obj.IsDefault = BoolMarshaller.Decode(data, ch);
            return obj;
        }
    }
}
