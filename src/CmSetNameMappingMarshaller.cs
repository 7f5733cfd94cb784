/*
 * Serializes a CmSetNameMapping as its two strings, name first, and rebuilds it in the same order,
 * while SizeOf sums the two string sizes. IServer.CreateReport takes a list of these mappings.
 */
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// Writes CmSetName, MappedName, in that order.
    /// </summary>
    public static class CmSetNameMappingMarshaller
    {
        public static int SizeOf(CmSetNameMapping value)
        {
            var size = 0;
            size += StringMarshaller.SizeOf(value.CmSetName);
            size += StringMarshaller.SizeOf(value.MappedName);
            return size;
        }

        public static void Encode(System.IO.BinaryWriter toSend, CmSetNameMapping item, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            StringMarshaller.Encode(toSend, item.CmSetName, ch);
            StringMarshaller.Encode(toSend, item.MappedName, ch);
        }

        public static CmSetNameMapping Decode(System.IO.BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            var obj = new CmSetNameMapping();
            // Swapping these two reads would swap the name and the mapped name without any error,
            // since both are strings.
            obj.CmSetName = StringMarshaller.Decode(data, ch);
            obj.MappedName = StringMarshaller.Decode(data, ch);
            return obj;
        }
    }
}
