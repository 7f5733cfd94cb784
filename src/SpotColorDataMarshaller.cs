/*
 * SizeOf sums what Encode writes, and Decode reads the fields back in the same order into a new
 * object.
 */
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// Writes Name, Lab, in that order.
    /// </summary>
    public static class SpotColorDataMarshaller
    {
        public static int SizeOf(SpotColorData value)
        {
            var size = 0;
            size += StringMarshaller.SizeOf(value.Name);
            size += LabMarshaller.SizeOf(value.Lab);
            return size;
        }

        public static void Encode(System.IO.BinaryWriter toSend, SpotColorData item, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            StringMarshaller.Encode(toSend, item.Name, ch);
            // Lab is the one field whose marshaller receives the brokers.
            LabMarshaller.Encode(toSend, item.Lab, ch, brokers);
        }

        public static SpotColorData Decode(System.IO.BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            var obj = new SpotColorData();
            obj.Name = StringMarshaller.Decode(data, ch);
            obj.Lab = LabMarshaller.Decode(data, ch, brokers);
            return obj;
        }
    }
}
