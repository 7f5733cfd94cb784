using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Linq.Expressions;
using Ixvera.IFace.Colori;
using Ixvera.Proglibs.Ipc2;
using Moq;
using Xunit;

// The tests share the process-wide connector and its port, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Colori.Tests
{
    /// <summary>
    /// A server registered with ServerConnector.RegisterServer around the test's mock, and a client
    /// connected to it with ServerConnector.Connect.
    /// </summary>
    public abstract class Transport : IDisposable
    {
        protected readonly Mock<IServer> Server = new Mock<IServer>();
        protected readonly IServer Client;

        protected Transport()
        {
            ServerConnector.RegisterServer(Server.Object);
            Client = ServerConnector.Connect();
        }

        /// <summary>
        /// The client's proxy for an area of a configuration, whose server side is the test's object.
        /// </summary>
        protected T Remote<T>(Expression<Func<IConfiguration, T>> getter, T served) where T : class
        {
            var configuration = new Mock<IConfiguration>();
            configuration.Setup(getter).Returns(served);
            Server.Setup(s => s.OpenConfiguration("test", false, false)).Returns(configuration.Object);
            return getter.Compile()(Client.OpenConfiguration("test", false, false));
        }

        /// <summary>
        /// The stub table of the server's end of the connection, read from the stand-in transport; it
        /// shows which of the server's objects are still held for the client.
        /// </summary>
        protected static IDictionary ServedStubs()
        {
            const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
            object connector = typeof(ServerConnector).GetField("sInstance", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            var served = (List<ConnectionHandler>)typeof(Connector).GetField("mServed", Private).GetValue(connector);
            return (IDictionary)typeof(ConnectionHandler).GetField("mStubs", Private).GetValue(served[0]);
        }

        public void Dispose()
        {
            ServerConnector.Disconnect(Client);
            ServerConnector.UnregisterServer();
        }
    }
}
