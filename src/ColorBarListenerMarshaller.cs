/*
 * Carries a colour-bar listener across the connection as a single Int32 id. On the server the
 * object being sent is expected to be a proxy, so its StubId is written. On the other side a stub
 * for the local listener is got from the connection handler, and its Id is written. Decode reads
 * the id back and turns it into a proxy on the server, or into the local instance behind the stub
 * with that id otherwise.
 */
using System.IO;

using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    /// A set of static methods dealing with placing IColorBarListener object on a network 
    /// stream, as well as unmarshaling them from network stream.
    /// 
    /// <remarks>
    /// Generated from InterMediates.DotNet.SharedDefault.encodeByValue
    /// </remarks>
    /// 
    public static class ColorBarListenerMarshaller
    {
        public static int SizeOf(IColorBarListener value)
        {
            // Always 4, the Int32 id that Encode writes, whatever the value.
            return 0 + 4;
        } // SizeOf

        public static void Encode(BinaryWriter toSend, IColorBarListener colorBarListener, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            if (ch.IsServer)
            {
                IProxy proxy = colorBarListener as IProxy;
                toSend.Write(proxy.StubId);
            }
            else
            {
                IStub stub = ch.GetOrCreateStub(
                    colorBarListener
                    , typeof(IColorBarListener)
                    , delegate(object key, int id, ConnectionHandler handler)
                          {
                              // Factory handed to the handler; it captures colorBarListener, so
                              // the stub wraps this live object.
                              return brokers.Colori.MakeColorBarListenerStub(key, id, handler, brokers, colorBarListener);
                          });
                toSend.Write(stub.Id);
            }
        } // Encode

        public static IColorBarListener Decode(BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            IColorBarListener colorBarListener = null;
            int id                   = data.ReadInt32();
            if (ch.IsServer)
            {
                colorBarListener = ch.GetOrCreateProxy(
                    id,
                    delegate(int stubId, ConnectionHandler handler)
                    {
                        return brokers.Colori.MakeColorBarListenerProxy(stubId, handler, brokers);
                    } ) as IColorBarListener;
            }
            else
            {
                IStub stub = ch.GetStub(id);
                // Maps the stub back to the listener it wraps, so the receiver gets its own object
                // rather than a proxy.
                colorBarListener = brokers.Colori.GetColorBarListenerInstance(stub);
            }
            return colorBarListener;
        } // Decode
    } // ColorBarListenerMarshaller
} // Ixvera.IFace.Colori
