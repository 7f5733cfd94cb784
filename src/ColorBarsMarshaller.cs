/*
 * Turns an IColorBars reference into a single int and back, so the object itself never crosses the
 * connection. On the client the value is a proxy and its stub id is written; on the server the
 * real object gets a stub from GetOrCreateStub and that stub's id is written. Decode reverses this
 * on each side.
 */
using System.IO;
using Ixvera.Proglibs.Dus;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori {
public static class ColorBarsMarshaller
{

    public static int SizeOf(IColorBars value)
    {
        // Always 4 bytes, because only the id is written.
        return sizeof(int);
    }

    public static void Encode(BinaryWriter toSend, IColorBars colorBars, ConnectionHandler ch, IInterfaceBrokers brokers)
    {
        if (!ch.IsServer)
        {
            IProxy proxy = colorBars as IProxy;
            toSend.Write(proxy.StubId);
        }
        else
        {
            IStub stub = ch.GetOrCreateStub(colorBars, typeof(IColorBars), (key, id, handler) => brokers.Colori.MakeColorBarsStub(key, id, handler, brokers, colorBars));
            toSend.Write(stub.Id);
        }
    }

    public static IColorBars Decode(BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
    {
        IColorBars colorBars = null;
        int id = data.ReadInt32();

        if (!ch.IsServer)
        {
            colorBars = ch.GetOrCreateProxy(id, (stubId, handler) => brokers.Colori.MakeColorBarsProxy(stubId, handler, brokers)) as IColorBars;
        }
        else
        {
            IStub stub = ch.GetStub(id);
            colorBars = brokers.Colori.GetColorBarsInstance(stub);
        }

        return colorBars;
    }
}

} // namespace
