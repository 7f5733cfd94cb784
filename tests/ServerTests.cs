/*
 * Checks the client connection against the server mock from Transport: calls and their arguments
 * reach Server, and results, exceptions and callbacks come back to the caller. Connections opened
 * through ServerConnector can be made without an argument or by host name, and stop working once
 * disconnected. Client and Server come from Transport; each test only adds Moq setups and then
 * calls through Client or a connection of its own.
 */
using System;
using System.Collections.Generic;
using Ixvera.IFace.Colori;
using Moq;
using Xunit;

namespace Colori.Tests
{
    public class ServerTests : Transport
    {
        [Fact]
        public void ConnectsOnThisMachineByDefaultAndByHostName()
        {
            Server.Setup(s => s.CreateReport("a", It.IsAny<List<CmSetNameMapping>>())).Returns(true);
            Assert.True(Client.CreateReport("a", new List<CmSetNameMapping>()));

            // The true result shows that a connection made by host name reaches the same server
            // mock as Client, because only the setup above makes CreateReport return true.
            IServer byHost = ServerConnector.Connect("localhost");
            Assert.True(byHost.CreateReport("a", new List<CmSetNameMapping>()));
            ServerConnector.Disconnect(byHost);
        }

        [Fact]
        public void CallWithResultAfterDisconnectFails()
        {
            // Opens a second connection next to Client, so disconnecting it leaves Client in use
            // by the other tests.
            IServer other = ServerConnector.Connect();
            ServerConnector.Disconnect(other);
            // After Disconnect, a call that returns a value is expected to throw
            // InvalidOperationException rather than return a default.
            Assert.Throws<InvalidOperationException>(() => other.CreateReport("a", new List<CmSetNameMapping>()));
        }

        [Fact]
        public void ServersExceptionReachesTheCallerAndTheConnectionStaysUp()
        {
            Server.Setup(s => s.CreateReport("bad", It.IsAny<List<CmSetNameMapping>>())).Throws(new ArgumentException("no such set"));
            Server.Setup(s => s.CreateReport("good", It.IsAny<List<CmSetNameMapping>>())).Returns(true);

            // The server's ArgumentException is expected to arrive as an InvalidOperationException
            // whose message still carries the original text.
            var e = Assert.Throws<InvalidOperationException>(() => Client.CreateReport("bad", new List<CmSetNameMapping>()));
            Assert.Contains("no such set", e.Message);
            // The failed call must not break the connection: the next call on the same Client has
            // to succeed.
            Assert.True(Client.CreateReport("good", new List<CmSetNameMapping>()));
        }

        [Fact]
        public void ServerCallsReachTheServerAndReturn()
        {
            List<CmSetNameMapping> mappings = null;
            Server.Setup(s => s.CreateReport("report.zip", It.IsAny<List<CmSetNameMapping>>()))
                .Callback<string, List<CmSetNameMapping>>((f, m) => mappings = m).Returns(true);

            // RestoreDefault returns nothing, so its arrival is checked with Verify after the
            // other calls.
            Client.RestoreDefault(Continent.Us);
            var sent = new List<CmSetNameMapping> { new CmSetNameMapping { CmSetName = "Set 1", MappedName = "Glossy" } };
            Assert.True(Client.CreateReport("report.zip", sent));

            Server.Verify(s => s.RestoreDefault(Continent.Us));
            // The mappings the server received are compared field by field with those sent.
            Assert.Equivalent(sent, mappings, strict: true);
        }

        [Fact]
        public void BackupResultsReachTheClientsActionReply()
        {
            // The server mock answers by calling the reply object it was given; that call must
            // reach the client's actionReply before CreateBackup returns, because Verify runs
            // right after.
            Server.Setup(s => s.CreateBackup("/backup", It.IsAny<IActionReply>()))
                .Callback<string, IActionReply>((d, reply) => reply.ActionCompleted(true));
            Server.Setup(s => s.RestoreBackup("/backup", true, It.IsAny<IActionReply>()))
                .Callback<string, bool, IActionReply>((d, c, reply) => reply.ActionCompleted(false));
            var actionReply = new Mock<IActionReply>();

            Client.CreateBackup("/backup", actionReply.Object);
            actionReply.Verify(r => r.ActionCompleted(true), Times.Once);
            Client.RestoreBackup("/backup", true, actionReply.Object);
            actionReply.Verify(r => r.ActionCompleted(false), Times.Once);
        }

        [Fact]
        public void SubscriberIsCalledUntilItUnsubscribes()
        {
            var subscribers = new List<ISubscriber>();
            Server.Setup(s => s.Subscribe(It.IsAny<ISubscriber>())).Callback<ISubscriber>(subscribers.Add);
            Server.Setup(s => s.Unsubscribe(It.IsAny<ISubscriber>())).Callback<ISubscriber>(s => subscribers.Remove(s));
            var subscriber = new Mock<ISubscriber>();

            Client.Subscribe(subscriber.Object);
            subscribers.ForEach(s => s.OnConfigurationChange());
            Client.Unsubscribe(subscriber.Object);
            // Once Unsubscribe has removed the subscriber, this second round must not reach it.
            // That needs the client to send the same server-side subscriber object on both calls,
            // or Times.Once below fails.
            subscribers.ForEach(s => s.OnConfigurationChange());

            subscriber.Verify(s => s.OnConfigurationChange(), Times.Once);
        }
    }
}
