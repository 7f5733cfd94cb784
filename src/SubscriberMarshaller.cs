using System;
using System.IO;
using Ixvera.Proglibs.Dus;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("IdlCodeGeneratorCS3", "0.1")]
    public static class SubscriberMarshaller
    {
        /// <summary>
        /// Returns the size (in bytes) of the Stubid
        /// </summary>
        public static int SizeOf(ISubscriber value)
        {
            return sizeof(Int32);
        }

        /// <summary>
        /// Encodes a Subscriber by its StubId.
        /// </summary>
        /// <param name="subscriber">The object being encoded, can be a Proxy or Stub instance.</param>
        /// <param name="ch">Is needed for future calls.</param>
        /// <param name="brokers">Is needed for future calls.</param>
        public static void Encode(BinaryWriter toSend, ISubscriber subscriber, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            if (ch.IsServer)
            {
                // This is a Proxy
                var proxy = subscriber as IProxy;
                toSend.Write(proxy.StubId);
            }
            else
            {
                // This is a Stub
                var stub = ch.GetOrCreateStub(subscriber, typeof(ISubscriber), (key, id, handler) => brokers.Colori.MakeSubscriberStub(key, id, handler, brokers, subscriber));
                toSend.Write(stub.Id);
            }
        }

        /// <summary>
        /// Decodes a Subscriber
        /// </summary>
        /// <param name="data">Contains the StubId and is used to decode the received stream.</param>
        /// <param name="ch">Is needed for future calls.</param>
        /// <param name="brokers">Is needed for future calls.</param>
        public static ISubscriber Decode(BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            ISubscriber decodedObject = null;
            int stubId = data.ReadInt32();
            if (ch.IsServer)
            {
                // This is a proxy
                decodedObject = ch.GetOrCreateProxy(stubId, (_stubId, handler) => brokers.Colori.MakeSubscriberProxy(_stubId, handler, brokers)) as ISubscriber;
            }
            else
            {
                // This is a stub
                var stub = ch.GetStub(stubId);
                decodedObject = brokers.Colori.GetSubscriberInstance(stub);
            }

            return decodedObject;
        }
    }
}
