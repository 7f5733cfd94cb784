/*
 * Turns an AddBarResult into bytes and back. Decode reads the fields in the order Encode writes
 * them, so the two must change together.
 */
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// Writes ResultType, Id, in that order.
    /// </summary>
    public static class AddBarResultMarshaller
    {
        public static int SizeOf(AddBarResult value)
        {
            // The result type always counts 4 bytes, so only the id's size comes from
            // IntMarshaller.
            var size = 0;
            size += BarResultTypeMarshaller.SizeOf(value.ResultType);
            size += IntMarshaller.SizeOf(value.Id);
            return size;
        }

        public static void Encode(System.IO.BinaryWriter toSend, AddBarResult item, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            BarResultTypeMarshaller.Encode(toSend, item.ResultType, ch);
            IntMarshaller.Encode(toSend, item.Id, ch);
        }

        public static AddBarResult Decode(System.IO.BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            // Each call builds a new result from the next bytes of data.
            var obj = new AddBarResult();
            obj.ResultType = BarResultTypeMarshaller.Decode(data, ch);
            obj.Id = IntMarshaller.Decode(data, ch);
            return obj;
        }
    }
}
