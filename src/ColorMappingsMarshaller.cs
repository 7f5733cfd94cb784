/*
 * Carries an IColorMappings reference across the connection as a single Int32 id. On the server,
 * Encode gets or creates a stub for the object through the broker and writes that stub's id, and
 * Decode looks the stub up by id and asks the broker for the object behind it. On the client,
 * Encode writes the proxy's StubId, and Decode returns the proxy registered for the id, creating
 * one through the broker if none is registered.
 */
using System.IO;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    public static class ColorMappingsMarshaller
    {
        public static int SizeOf(IColorMappings value)
        {
            // Always 4, the size of the Int32 id, whatever the value is.
            return 4;
        }

        public static void Encode(BinaryWriter toSend, IColorMappings colorMappings, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            if (ch.IsServer)
            {
                IStub stub = ch.GetOrCreateStub(colorMappings, typeof(IColorMappings), (key, id, handler) => brokers.Colori.MakeColorMappingsStub(key, id, handler, brokers, colorMappings));
                toSend.Write(stub.Id);
            }
            else
            {
                // On the client the value must be an IProxy; any other object makes proxy null,
                // and reading StubId then throws.
                var proxy = colorMappings as IProxy;
                toSend.Write(proxy.StubId);
            }
        }

        public static IColorMappings Decode(BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            IColorMappings instance = null;
            int id = data.ReadInt32();
            if (ch.IsServer)
            {
                IStub stub = ch.GetStub(id);
                instance = brokers.Colori.GetColorMappingsInstance(stub);
            }
            else
            {
                instance = ch.GetOrCreateProxy(id, (stubId, handler) => brokers.Colori.MakeColorMappingsProxy(stubId, handler, brokers)) as IColorMappings;
            }
            return instance;
        }
    }
}
