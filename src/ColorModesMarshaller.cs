/*
 * Turns an IColorModes reference into a four-byte stub id on the wire and back again. A client
 * writes the stub id its proxy already holds. A server gets or creates a stub keyed by the object
 * itself and writes that stub's id. On decoding, the client gets a proxy for the id and the server
 * gets the instance behind its registered stub.
 */
using System.IO;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    public static class ColorModesMarshaller
    {
        public static int SizeOf(IColorModes value)
        {
            // Always four bytes, whatever the value, because only the Int32 id is written.
            return sizeof(int);
        }

        public static void Encode(BinaryWriter toSend, IColorModes colorModes, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            if (!ch.IsServer)
            {
                // On the client side the value must be a proxy received from the peer, since only
                // its stub id goes out.
                var proxy = colorModes as IProxy;
                toSend.Write(proxy.StubId);
            }
            else
            {
                IStub stub = ch.GetOrCreateStub(colorModes, typeof(IColorModes), 
                    (key, id, handler) => brokers.Colori.MakeColorModesStub(key, id, handler, brokers, colorModes));
                toSend.Write(stub.Id);
            }
        }

        public static IColorModes Decode(BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            IColorModes result = null;
            int stubId = data.ReadInt32();    
            if (!ch.IsServer)
            {
                result = ch.GetOrCreateProxy(stubId, (id, handler) =>
                    brokers.Colori.MakeColorModesProxy(id, handler, brokers)) as IColorModes;
            }
            else
            {
                IStub stub = ch.GetStub(stubId);
                result = brokers.Colori.GetColorModesInstance(stub);
            }
            return result;
        }
    }
}
