/*
 * Uses the same int-id scheme as the color bars marshaller with the roles swapped: the listener
 * object lives on the client. The client registers a stub for its listener and sends that id. The
 * server decodes the id into a proxy that calls back across the connection, and when it encodes
 * that proxy again it sends the proxy's stub id.
 */
using System.IO;
using Ixvera.Proglibs.Dus;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori {
public static class ColorMappingsListenerMarshaller
{

    public static int SizeOf(IColorMappingsListener value)
    {
        return sizeof(int);
    }

    public static void Encode(BinaryWriter toSend, IColorMappingsListener colorMappingsListener, ConnectionHandler ch, IInterfaceBrokers brokers)
    {
        // On the server the value must be a proxy that the server decoded earlier, because its
        // stub id is read without any check.
        if (ch.IsServer)
        {
            IProxy proxy = colorMappingsListener as IProxy;
            toSend.Write(proxy.StubId);
        }
        else
        {
            IStub stub = ch.GetOrCreateStub(colorMappingsListener, typeof(IColorMappingsListener), (key, id, handler) => brokers.Colori.MakeColorMappingsListenerStub(key, id, handler, brokers, colorMappingsListener));
            toSend.Write(stub.Id);
        }
    }

    public static IColorMappingsListener Decode(BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
    {
        IColorMappingsListener colorMappingsListener = null;
        int id = data.ReadInt32();

        if (ch.IsServer)
        {
            colorMappingsListener = ch.GetOrCreateProxy(id, (stubId, handler) => brokers.Colori.MakeColorMappingsListenerProxy(stubId, handler, brokers)) as IColorMappingsListener;
        }
        else
        {
            IStub stub = ch.GetStub(id);
            colorMappingsListener = brokers.Colori.GetColorMappingsListenerInstance(stub);
        }

        return colorMappingsListener;
    }
}

} // namespace
