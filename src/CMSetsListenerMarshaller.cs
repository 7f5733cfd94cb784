using System;
using System.IO;
using Ixvera.Proglibs.Dus;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("IdlCodeGeneratorCS3", "0.1")]
    public static class CMSetsListenerMarshaller
    {
        /// <summary>
        /// Returns the size (in bytes) of the Stubid
        /// </summary>
        public static int SizeOf(ICMSetsListener value)
        {
            return sizeof(Int32);
        }

        /// <summary>
        /// Encodes a CMSetsListener by its StubId.
        /// </summary>
        /// <param name="cMSetsListener">The object being encoded, can be a Proxy or Stub instance.</param>
        /// <param name="ch">Is needed for future calls.</param>
        /// <param name="brokers">Is needed for future calls.</param>
        public static void Encode(BinaryWriter toSend, ICMSetsListener cMSetsListener, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            if (ch.IsServer)
            {
                // This is a Proxy
                var proxy = cMSetsListener as IProxy;
                toSend.Write(proxy.StubId);
            }
            else
            {
                // This is a Stub
                var stub = ch.GetOrCreateStub(cMSetsListener, typeof(ICMSetsListener), (key, id, handler) => brokers.Colori.MakeCMSetsListenerStub(key, id, handler, brokers, cMSetsListener));
                toSend.Write(stub.Id);
            }
        }

        /// <summary>
        /// Decodes a CMSetsListener
        /// </summary>
        /// <param name="data">Contains the StubId and is used to decode the received stream.</param>
        /// <param name="ch">Is needed for future calls.</param>
        /// <param name="brokers">Is needed for future calls.</param>
        public static ICMSetsListener Decode(BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            ICMSetsListener decodedObject = null;
            int stubId = data.ReadInt32();
            if (!ch.IsServer)
            {
                // This is a stub
                var stub = ch.GetStub(stubId);
                decodedObject = brokers.Colori.GetCMSetsListenerInstance(stub);
            }
            else
            {
                // This is a proxy
                decodedObject = ch.GetOrCreateProxy(stubId, (_stubId, handler) => brokers.Colori.MakeCMSetsListenerProxy(_stubId, handler, brokers)) as ICMSetsListener;
            }

            return decodedObject;
        }
    }
}
