/*
 * SizeOf, Encode and Decode keep the same field order, because callers allocate exactly SizeOf
 * bytes and the reader expects the same sequence.
 */
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// Writes ResultCode, Id, in that order.
    /// </summary>
    public static class RemoveScenarioResultMarshaller
    {
        public static int SizeOf(RemoveScenarioResult value)
        {
            var size = 0;
            size += RemoveScenarioResultCodeMarshaller.SizeOf(value.ResultCode);
            // Id adds 4 bytes to whatever the result code takes.
            size += IntMarshaller.SizeOf(value.Id);
            return size;
        }

        public static void Encode(System.IO.BinaryWriter toSend, RemoveScenarioResult item, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            RemoveScenarioResultCodeMarshaller.Encode(toSend, item.ResultCode, ch);
            IntMarshaller.Encode(toSend, item.Id, ch);
        }

        public static RemoveScenarioResult Decode(System.IO.BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            // Decode builds a new object and fills it field by field in write order.
            var obj = new RemoveScenarioResult();
            obj.ResultCode = RemoveScenarioResultCodeMarshaller.Decode(data, ch);
            obj.Id = IntMarshaller.Decode(data, ch);
            return obj;
        }
    }
}
