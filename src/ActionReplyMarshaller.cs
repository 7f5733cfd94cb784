using System;
using System.IO;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// An action reply is made by the client and called back by the server, so it travels as the id
    /// of a client-side stub, as a subscriber does.
    /// </summary>
    public static class ActionReplyMarshaller
    {
        public static int SizeOf(IActionReply value)
        {
            return sizeof(Int32);
        }

        public static void Encode(BinaryWriter toSend, IActionReply actionReply, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            if (ch.IsServer)
            {
                var proxy = actionReply as IProxy;
                toSend.Write(proxy.StubId);
            }
            else
            {
                var stub = ch.GetOrCreateStub(actionReply, typeof(IActionReply), (key, id, handler) => brokers.Colori.MakeActionReplyStub(key, id, handler, brokers, actionReply));
                toSend.Write(stub.Id);
            }
        }

        public static IActionReply Decode(BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            int stubId = data.ReadInt32();
            if (ch.IsServer)
            {
                return ch.GetOrCreateProxy(stubId, (_stubId, handler) => brokers.Colori.MakeActionReplyProxy(_stubId, handler, brokers)) as IActionReply;
            }
            return brokers.Colori.GetActionReplyInstance(ch.GetStub(stubId));
        }
    }
}
