/*
 * Converts IConfiguration references to and from a single int stub id on the wire, and the
 * conversion depends on which side of the connection is running. The server registers the real
 * object as a stub and sends that stub's id. The client turns received ids into proxies and sends
 * a proxy's id back.
 */
namespace Ixvera.IFace.Colori
{
    public static class ConfigurationMarshaller
    {
        public static int SizeOf( IConfiguration value )
        {
            // Only the id is written, so the size is always sizeof(int), 4 bytes, whatever the
            // value.
            return sizeof( int );  // stubId
        }

        public static void Encode( System.IO.BinaryWriter toSend, IConfiguration configuration, Ixvera.Proglibs.Ipc2.ConnectionHandler ch,
            IInterfaceBrokers brokers )
        {
            if( !ch.IsServer )
            {
                Ixvera.Proglibs.Ipc2.IProxy proxy = configuration as Ixvera.Proglibs.Ipc2.IProxy;

                toSend.Write( proxy.StubId );

                return;
            }

            Ixvera.Proglibs.Ipc2.IStub stub = ch.GetOrCreateStub( configuration, typeof(IConfiguration),
                ( key , id , handler ) =>
                    brokers.Colori.MakeConfigurationStub( key, id, handler, brokers, configuration ) );

            toSend.Write( stub.Id );
        }

        public static IConfiguration Decode( System.IO.BinaryReader data, Ixvera.Proglibs.Ipc2.ConnectionHandler ch, IInterfaceBrokers brokers )
        {
            IConfiguration retVal = null;

            int proxyStubId = data.ReadInt32();

            if( !ch.IsServer ) //Client code!
            {
                retVal = ch.GetOrCreateProxy( proxyStubId,
                    ( stubId , handler ) =>
                        brokers.Colori.MakeConfigurationProxy( stubId, handler, brokers )) as IConfiguration;
            }
            else
            {
                // On the server an incoming id comes from a client proxy, so it is looked up as an
                // existing stub and resolved back to the instance that Encode registered.
                Ixvera.Proglibs.Ipc2.IStub stub = ch.GetStub( proxyStubId );

                retVal = brokers.Colori.GetConfigurationInstance( stub );
            }

            return retVal;
          }
      }
}
