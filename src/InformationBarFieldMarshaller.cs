/*
 * Converts an InformationBarField to and from a binary stream: the field id, written through its
 * enum marshaller, followed by the Text string. SizeOf, Encode and Decode keep this order, and it
 * defines how every field inside an information bar's list is laid out.
 */
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// Writes FieldId, Text, in that order.
    /// </summary>
    public static class InformationBarFieldMarshaller
    {
        /// <summary>
        /// Adds the id's size to the string's encoded size, counting the same bytes Encode writes.
        /// </summary>
        public static int SizeOf(InformationBarField value)
        {
            var size = 0;
            size += InformationBarFieldIdMarshaller.SizeOf(value.FieldId);
            size += StringMarshaller.SizeOf(value.Text);
            return size;
        }

        public static void Encode(System.IO.BinaryWriter toSend, InformationBarField item, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            InformationBarFieldIdMarshaller.Encode(toSend, item.FieldId, ch);
            StringMarshaller.Encode(toSend, item.Text, ch);
        }

        public static InformationBarField Decode(System.IO.BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            var obj = new InformationBarField();
            obj.FieldId = InformationBarFieldIdMarshaller.Decode(data, ch);
            // Text is read after FieldId, matching the write order.
            obj.Text = StringMarshaller.Decode(data, ch);
            return obj;
        }
    }
}
