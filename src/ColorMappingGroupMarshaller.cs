/*
 * Serializes a ColorMappingGroup: the id, name and description, then the whole list of its
 * mappings through ColorMappingListMarshaller. Decode rebuilds a new group in the same order, and
 * SizeOf adds the list's size to the three fields before it.
 */
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// Writes Id, Name, Description, ColorMappings, in that order.
    /// </summary>
    public static class ColorMappingGroupMarshaller
    {
        public static int SizeOf(ColorMappingGroup value)
        {
            var size = 0;
            size += IntMarshaller.SizeOf(value.Id);
            size += StringMarshaller.SizeOf(value.Name);
            size += StringMarshaller.SizeOf(value.Description);
            size += ColorMappingListMarshaller.SizeOf(value.ColorMappings);
            return size;
        }

        public static void Encode(System.IO.BinaryWriter toSend, ColorMappingGroup item, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            IntMarshaller.Encode(toSend, item.Id, ch);
            StringMarshaller.Encode(toSend, item.Name, ch);
            StringMarshaller.Encode(toSend, item.Description, ch);
            ColorMappingListMarshaller.Encode(toSend, item.ColorMappings, ch, brokers);
        }

        public static ColorMappingGroup Decode(System.IO.BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            var obj = new ColorMappingGroup();
            obj.Id = IntMarshaller.Decode(data, ch);
            obj.Name = StringMarshaller.Decode(data, ch);
            obj.Description = StringMarshaller.Decode(data, ch);
            // Read last because Encode writes the list after the description, so on the wire a
            // group's mappings always follow its name and description.
            obj.ColorMappings = ColorMappingListMarshaller.Decode(data, ch, brokers);
            return obj;
        }
    }
}
