/*
 * Turns an ISpotcolors reference into a four-byte stub id and back again. A client writes its
 * proxy's stub id. A server writes the id of a stub it gets or creates, keyed by the object.
 * Decoding gives the client a proxy and the server the instance behind the registered stub.
 */
using System.IO;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    public static class SpotcolorsMarshaller
    {
        public static int SizeOf(ISpotcolors value)
        {
            // Four bytes regardless of the value, matching the single Int32 that Encode writes and
            // Decode reads.
            return sizeof(int);
        }

        public static void Encode(BinaryWriter toSend, ISpotcolors spotcolors, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            if (!ch.IsServer)
            {
                var proxy = spotcolors as IProxy;
                // The client side expects a proxy received from the peer and forwards only that
                // proxy's stub id.
                toSend.Write(proxy.StubId);
            }
            else
            {
                IStub stub = ch.GetOrCreateStub(spotcolors, typeof(ISpotcolors), 
                    (key, id, handler) => brokers.Colori.MakeSpotcolorsStub(key, id, handler, brokers, spotcolors));
                toSend.Write(stub.Id);
            }
        }

        public static ISpotcolors Decode(BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            ISpotcolors result = null;
            int stubId = data.ReadInt32();    
            if (!ch.IsServer)
            {
                result = ch.GetOrCreateProxy(stubId, (id, handler) =>
                    brokers.Colori.MakeSpotcolorsProxy(id, handler, brokers)) as ISpotcolors;
            }
            else
            {
                IStub stub = ch.GetStub(stubId);
                result = brokers.Colori.GetSpotcolorsInstance(stub);
            }
            return result;
        }
    }
}
