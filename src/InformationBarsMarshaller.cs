/*
 * Carries an information-bars object across the connection as one Int32 id, with the sides swapped
 * from the listener marshaller. On the client the object is expected to be a proxy, and its StubId
 * is written. On the server a stub for the local object is got or created from the handler, and
 * its Id is written. Decode reads the id and yields a proxy on the client, or on the server the
 * instance behind the stub with that id.
 */
using System.IO;

using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    /// A set of static methods dealing with placing IInformationBars object on a network 
    /// stream, as well as unmarshaling them from network stream.
    /// 
    /// <remarks>
    /// Generated from InterMediates.DotNet.SharedDefault.encodeByValue
    /// </remarks>
    /// 
    public static class InformationBarsMarshaller
    {
        public static int SizeOf(IInformationBars value)
        {
            // Fixed 4 bytes for the id, matching the single ReadInt32 in Decode.
            return 0 + 4;
        } // SizeOf

        public static void Encode(BinaryWriter toSend, IInformationBars informationBars, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            if (!ch.IsServer)
            {
                IProxy proxy = informationBars as IProxy;
                toSend.Write(proxy.StubId);
            }
            else
            {
                IStub stub = ch.GetOrCreateStub(
                    informationBars
                    , typeof(IInformationBars)
                    , delegate(object key, int id, ConnectionHandler handler)
                          {
                              return brokers.Colori.MakeInformationBarsStub(key, id, handler, brokers, informationBars);
                          });
                toSend.Write(stub.Id);
            }
        } // Encode

        public static IInformationBars Decode(BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            IInformationBars informationBars = null;
            // Read before the branch because both sides start with the same id field.
            int id                   = data.ReadInt32();
            if (!ch.IsServer)
            {
                informationBars = ch.GetOrCreateProxy(
                    id,
                    delegate(int stubId, ConnectionHandler handler)
                    {
                        // Called with the id read above, so the new proxy addresses the server
                        // stub whose id the server-side Encode wrote.
                        return brokers.Colori.MakeInformationBarsProxy(stubId, handler, brokers);
                    } ) as IInformationBars;
            }
            else
            {
                IStub stub = ch.GetStub(id);
                informationBars = brokers.Colori.GetInformationBarsInstance(stub);
            }
            return informationBars;
        } // Decode
    } // InformationBarsMarshaller
} // Ixvera.IFace.Colori
