/*
 * Checks that a client refuses a server reporting another version. Custom brokers make the
 * registered server's stub answer every request with its id and the string "11.0.0". Connect must
 * then throw an InvalidOperationException whose message compares that string with "12.0.0".
 */
using System;
using Ixvera.IFace.Colori;
using Ixvera.Proglibs.Ipc2;
using Moq;
using Xunit;

namespace Colori.Tests
{
    public class VersionTests
    {
        /// <summary>A server stub that answers the connect request with an older version.</summary>
        private class OldServerStub : IStub
        {
            public OldServerStub(int id) { Id = id; }
            public int Id { get; }
            public object Key { get; }
            public void IncreaseReferenceCount() { }
            public int DecreaseReferenceCount(int amount) { return 0; }

            public ByteStream Receive(ByteStream data, ConnectionHandler ch)
            {
                // The reply is the stub's int id (4 bytes) followed by the encoded version string,
                // so the buffer is sized for both before writing.
                ByteStream reply = ch.Allocate(4 + StringMarshaller.SizeOf("11.0.0"));
                reply.Writer.Write(Id);
                StringMarshaller.Encode(reply.Writer, "11.0.0", ch);
                return reply;
            }
        }

        private class OldServerBroker : InterfaceBroker
        {
            /// <summary>
            /// Key, brokers and instance are ignored, so the server side of the connection is
            /// always this old stub.
            /// </summary>
            public override IStub MakeServerStub(object key, int id, ConnectionHandler ch, IInterfaceBrokers brokers, IServer instance)
            {
                return new OldServerStub(id);
            }
        }

        private class OldServerBrokers : IInterfaceBrokers
        {
            public InterfaceBroker Colori { get; } = new OldServerBroker();
        }

        [Fact]
        public void ClientRefusesAServerOfAnotherVersion()
        {
            ServerConnector.RegisterServerUsingBrokers(Mock.Of<IServer>(), new OldServerBrokers());
            try
            {
                var e = Assert.Throws<InvalidOperationException>(() => ServerConnector.Connect());
                Assert.Contains("11.0.0 != 12.0.0", e.Message);
            }
            finally
            {
                // Unregistering in finally keeps a failed assertion from leaving the shared
                // connector with a registered server.
                ServerConnector.UnregisterServer();
            }
        }
    }
}
