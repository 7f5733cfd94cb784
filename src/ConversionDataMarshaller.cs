using System;
using System.IO;
using Ixvera.Proglibs.Dus;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("IdlCodeGeneratorCS3", "0.1")]
    public static class ConversionDataMarshaller
    {
        /// <summary>
        /// Returns the size (in bytes) of the Stubid
        /// </summary>
        public static int SizeOf(IConversionData value)
        {
            return sizeof(Int32);
        }

        /// <summary>
        /// Encodes a ConversionData by its StubId.
        /// </summary>
        /// <param name="conversionData">The object being encoded, can be a Proxy or Stub instance.</param>
        /// <param name="ch">Is needed for future calls.</param>
        /// <param name="brokers">Is needed for future calls.</param>
        public static void Encode(BinaryWriter toSend, IConversionData conversionData, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            if (!ch.IsServer)
            {
                // This is a Proxy
                var proxy = conversionData as IProxy;
                toSend.Write(proxy.StubId);
            }
            else
            {
                // This is a Stub
                var stub = ch.GetOrCreateStub(conversionData, typeof(IConversionData), (key, id, handler) => brokers.Colori.MakeConversionDataStub(key, id, handler, brokers, conversionData));
                toSend.Write(stub.Id);
            }
        }

        /// <summary>
        /// Decodes a ConversionData
        /// </summary>
        /// <param name="data">Contains the StubId and is used to decode the received stream.</param>
        /// <param name="ch">Is needed for future calls.</param>
        /// <param name="brokers">Is needed for future calls.</param>
        public static IConversionData Decode(BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            IConversionData decodedObject = null;
            int stubId = data.ReadInt32();
            if (ch.IsServer)
            {
                // This is a stub
                var stub = ch.GetStub(stubId);
                decodedObject = brokers.Colori.GetConversionDataInstance(stub);
            }
            else
            {
                // This is a proxy
                decodedObject = ch.GetOrCreateProxy(stubId, (_stubId, handler) => brokers.Colori.MakeConversionDataProxy(_stubId, handler, brokers)) as IConversionData;
            }

            return decodedObject;
        }
    }
}
