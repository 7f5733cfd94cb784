/*
 * Converts IProfile references to and from a single int stub id, so a profile object itself is
 * never serialized. On the server, objects map to stubs and ids map back to instances. On the
 * client, a proxy's stub id is written and received ids become proxies.
 */
using System.IO;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    public static class ProfileMarshaller
    {
        public static int SizeOf(IProfile value)
        {
            // Always four bytes, whatever the profile, because only the stub id is written.
            return sizeof(int);
        }

        public static void Encode(BinaryWriter toSend, IProfile profile, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            if (ch.IsServer)
            {
                IStub stub = ch.GetOrCreateStub(
                    profile,
                    typeof(IProfile),
                    (key, id, handler) => brokers.Colori.MakeProfileStub(key, id, handler, brokers, profile));

                toSend.Write(stub.Id);
            }
            else
            {
                IProxy proxy = profile as IProxy;
                toSend.Write(proxy.StubId);
            }
        }

        public static IProfile Decode(BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            IProfile returnValue = null;

            int stubId = data.ReadInt32();

            if (ch.IsServer)
            {
                // Looks up an existing stub by id; unlike Encode, this path never creates a stub.
                IStub stub = ch.GetStub(stubId);
                returnValue = brokers.Colori.GetProfileInstance(stub);
            }
            else
            {
                returnValue = ch.GetOrCreateProxy(
                    stubId,
                    (id, handler) => brokers.Colori.MakeProfileProxy(id, handler, brokers)) as IProfile;
            }

            return returnValue;
        }
    }
}
