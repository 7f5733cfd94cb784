/*
 * Converts an InformationBar to and from a binary stream: an int Id, the Name string, and then the
 * list of fields. The list goes through a list marshaller that also receives brokers. SizeOf,
 * Encode and Decode visit the fields in the same order, which is the wire layout.
 */
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// Writes Id, Name, Fields, in that order.
    /// </summary>
    public static class InformationBarMarshaller
    {
        public static int SizeOf(InformationBar value)
        {
            var size = 0;
            size += IntMarshaller.SizeOf(value.Id);
            size += StringMarshaller.SizeOf(value.Name);
            // The list marshaller decides how the list's length and entries are counted, so this
            // term grows with the number of fields.
            size += InformationBarFieldListMarshaller.SizeOf(value.Fields);
            return size;
        }

        public static void Encode(System.IO.BinaryWriter toSend, InformationBar item, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            IntMarshaller.Encode(toSend, item.Id, ch);
            StringMarshaller.Encode(toSend, item.Name, ch);
            InformationBarFieldListMarshaller.Encode(toSend, item.Fields, ch, brokers);
        }

        public static InformationBar Decode(System.IO.BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            var obj = new InformationBar();
            obj.Id = IntMarshaller.Decode(data, ch);
            obj.Name = StringMarshaller.Decode(data, ch);
            // The fields come last on the wire, after Id and Name.
            obj.Fields = InformationBarFieldListMarshaller.Decode(data, ch, brokers);
            return obj;
        }
    }
}
