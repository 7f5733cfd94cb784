/*
 * Passes a listener across the connection as one Int32 stub id, with the real listener kept on the
 * client and the server holding only proxies. On the client, Encode registers a stub for the
 * listener and sends the stub's id, and on the server Decode turns that id into a proxy. When the
 * server sends such a proxy back, its StubId is written, and the client's Decode maps the id to
 * its own stub's instance.
 */
using System.IO;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    /// <summary>Static class to take marshal/demarshal ColorDefaultsListener.</summary>
    public static class ColorDefaultsListenerMarshaller
    {
        /// <summary>Returns the size of a ColorDefaultsListener.</summary>
        public static int SizeOf(IColorDefaultsListener value)
        {
            // Four bytes for the id, whatever the value; the argument is not read, so null gives
            // the same size.
            return sizeof(int);
        }

        /// <summary>Encodes a ColorDefaultsListener.</summary>
        public static void Encode(BinaryWriter toSend, IColorDefaultsListener colorDefaultsListener, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            if (ch.IsServer)
            {
                // On the server the listener is expected to be a proxy made by Decode, so its
                // StubId names the client's stub.
                var proxy = colorDefaultsListener as IProxy;
                toSend.Write(proxy.StubId);
            }
            else
            {
                var stub = ch.GetOrCreateStub(colorDefaultsListener, typeof (IColorDefaultsListener), (key,id,handler) => brokers.Colori.MakeColorDefaultsListenerStub(key,id,handler,brokers,colorDefaultsListener));
                toSend.Write(stub.Id);
            }
        }

        /// <summary>Decodes a ColorDefaultsListener.</summary>
        public static IColorDefaultsListener Decode(BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            IColorDefaultsListener result = null;
            var stubId = data.ReadInt32();
            if (ch.IsServer)
            {
                result = ch.GetOrCreateProxy(stubId, (id,handler) => brokers.Colori.MakeColorDefaultsListenerProxy(id,handler,brokers)) as IColorDefaultsListener;
            }
            else
            {
                var stub = ch.GetStub(stubId);
                result = brokers.Colori.GetColorDefaultsListenerInstance(stub);
            }
            return result;
        }
    }
}
