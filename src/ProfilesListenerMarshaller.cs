using System.Linq;
using System.IO;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// Marshaller for objects that are passed across as IProfilesListener
    /// </summary>
    public static class ProfilesListenerMarshaller
    {
        /// <summary>
        /// Returns the sum of encoded size in bytes of an instance of type IProfilesListener
        /// </summary>
        /// <param name="value">The object</param>
        public static int SizeOf(IProfilesListener value)
        {
            // Only a 4-byte stub id is sent, so the size does not depend on the value.
            return 4; // We always pass around the stub id, never the whole object.
        }

        /// <summary>
        /// Encodes an object of type <c>IProfilesListener</c> using Inter-Process Communication
        /// </summary>
        /// <param name="toSend">The binary writer to which the encoded <c>IProfilesListener</c> value is appended.</param>
        /// <param name="profilesListener">The object of type <c>IProfilesListener</c> to encode.</param>
        /// <param name="ch">The <c>ConnectionHandler</c> connecting to the broker, stub or proxy that holds the value to send.</param>
        /// <param name="brokers"> This object holds all the broker objects of all modules. </param>
        public static void Encode(BinaryWriter toSend, IProfilesListener profilesListener, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            // On the server, a listener can only be a proxy for a client object, so its stub id is
            // sent back. A value that does not implement IProxy would fail here.
            if (ch.IsServer)
            {
                var proxy = profilesListener as IProxy;
                toSend.Write(proxy.StubId);
            }
            else
            {
                // On the client, the same listener object is reused as the key, so encoding it
                // repeatedly gives the same stub id and the server sees one identity.
                IStub stub = ch.GetOrCreateStub(profilesListener, typeof(IProfilesListener),
                    (key, id, handler) => brokers.Colori.MakeProfilesListenerStub(key, id, handler, brokers, profilesListener));
                toSend.Write(stub.Id);
            }
        }

        /// <summary>
        /// Decodes an object of type <c>IProfilesListener</c> using Inter-Process Communication
        /// </summary>
        /// <param name="data">The reader from which the encoded <c>IProfilesListener</c> value is read.</param>
        /// <param name="ch">The <c>ConnectionHandler</c> connecting to the broker, stub or proxy that holds the encoded value to decode.</param>
        /// <param name="brokers"> This object holds all the broker objects of all modules. </param>
        public static IProfilesListener Decode(BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            IProfilesListener profilesListener = null;
            int stubId = data.ReadInt32();
            // Mirrors Encode. The server turns the id into a proxy, reusing an existing one for
            // the same id, and the client maps the id back to its own local object.
            if (ch.IsServer)
            {
                profilesListener = ch.GetOrCreateProxy(stubId,
                    (id, handler) => brokers.Colori.MakeProfilesListenerProxy(id, handler, brokers)) as IProfilesListener;
            }
            else
            {
                IStub stub = ch.GetStub(stubId);
                profilesListener = brokers.Colori.GetProfilesListenerInstance(stub);
            }
            return profilesListener;
        }
    }
}
