/*
 * Converts an IColorValidationListener reference to and from one 4-byte id on the wire. On the
 * server side an outgoing listener is treated as a proxy and its StubId is sent. An incoming id is
 * turned into a proxy through the connection handler. On the other side the local listener is
 * wrapped in a stub whose id is sent, and an incoming id is looked up as that stub and mapped back
 * to its instance.
 */
using System.IO;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    public static class ColorValidationListenerMarshaller
    {
        public static int SizeOf(IColorValidationListener value)
        {
            // Matches the single int that Encode writes and Decode reads.
            return 4;
        }

        public static void Encode(BinaryWriter toSend, IColorValidationListener colorValidationListener, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            if (ch.IsServer)
            {
                IProxy proxy = colorValidationListener as IProxy;
                toSend.Write(proxy.StubId);
            }
            else
            {
                IStub stub = ch.GetOrCreateStub(colorValidationListener, typeof(IColorValidationListener), (object key, int id, ConnectionHandler handler) =>
                    {
                        return brokers.Colori.MakeColorValidationListenerStub(key, id, handler, brokers, colorValidationListener);
                    });
                toSend.Write(stub.Id);
            }
        }

        public static IColorValidationListener Decode(BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            IColorValidationListener colorValidationListener = null;
            int id = data.ReadInt32();
            if (ch.IsServer)
            {
                colorValidationListener = ch.GetOrCreateProxy(id, (int stubId, ConnectionHandler handler) =>
                {
                    return brokers.Colori.MakeColorValidationListenerProxy(stubId, handler, brokers);
                }) as IColorValidationListener;
            }
            else
            {
                // The id came from this side's own Encode, so it names a stub made there, and the
                // original listener is returned.
                IStub stub = ch.GetStub(id);
                colorValidationListener = brokers.Colori.GetColorValidationListenerInstance(stub);
            }

            return colorValidationListener;
        }
    }
}
