/*
 * Serializes a ColorBar as its int id followed by its name and reads it back the same way into a
 * new ColorBar; SizeOf sums the two parts.
 */
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// Writes Id, Name, in that order.
    /// </summary>
    public static class ColorBarMarshaller
    {
        public static int SizeOf(ColorBar value)
        {
            var size = 0;
            size += IntMarshaller.SizeOf(value.Id);
            size += StringMarshaller.SizeOf(value.Name);
            return size;
        }

        public static void Encode(System.IO.BinaryWriter toSend, ColorBar item, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            IntMarshaller.Encode(toSend, item.Id, ch);
            StringMarshaller.Encode(toSend, item.Name, ch);
        }

        public static ColorBar Decode(System.IO.BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            var obj = new ColorBar();
            // Id must be read before Name, as Encode writes it, or the int would be taken from the
            // string's bytes.
            obj.Id = IntMarshaller.Decode(data, ch);
            obj.Name = StringMarshaller.Decode(data, ch);
            return obj;
        }
    }
}
