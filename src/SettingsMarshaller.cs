/*
 * Carries an ISettings reference across the connection as an Int32 stub id. On the server, Encode
 * writes the id of a stub it gets or creates for the object, and Decode turns an id back into that
 * object through the broker. On the client, Encode writes a proxy's StubId, and Decode gets or
 * creates the proxy for the id.
 */
using System.IO;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    public static class SettingsMarshaller
    {
        public static int SizeOf(ISettings value)
        {
            // Always 4 bytes, the size of the Int32 id.
            return 4;
        }

        public static void Encode(BinaryWriter toSend, ISettings settings, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            if (ch.IsServer)
            {
                IStub stub = ch.GetOrCreateStub(settings, typeof(ISettings), (key, id, handler) => brokers.Colori.MakeSettingsStub(key, id, handler, brokers, settings));
                toSend.Write(stub.Id);
            }
            else
            {
                // A client can only send an ISettings that is an IProxy.
                var proxy = settings as IProxy;
                toSend.Write(proxy.StubId);
            }
        }

        public static ISettings Decode(BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            ISettings instance = null;
            int id = data.ReadInt32();
            if (ch.IsServer)
            {
                IStub stub = ch.GetStub(id);
                instance = brokers.Colori.GetSettingsInstance(stub);
            }
            else
            {
                instance = ch.GetOrCreateProxy(id, (stubId, handler) => brokers.Colori.MakeSettingsProxy(stubId, handler, brokers)) as ISettings;
            }
            return instance;
        }
    }
}
