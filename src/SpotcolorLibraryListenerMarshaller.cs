using System.IO;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// Marshalling utility for values of type colori::SpotcolorLibraryListener.
    /// </summary>
    public static class SpotcolorLibraryListenerMarshaller
    {
        /// <summary>
        /// Calculates the size in bytes of the data needed for sending the given value.
        /// This method is auto-generated and should never be overloaded, as the calculation must match the
        /// respective <c>Encode</c> method exactly.
        /// </summary>
        /// <param name="value">Value to calculate the size of.</param>
        /// <returns>Size of the value in bytes when sent over the network, in bytes.</returns>
        public static int SizeOf(ISpotcolorLibraryListener value)
        {
            // Always 4 bytes: only an int id is written, never the listener's contents.
            return 4;
        }

        /// <summary>
        /// Encodes the given value into the given stream in network format.
        /// </summary>
        /// <param name="toSend">Stream to encode the value into.</param>
        /// <param name="spotcolorLibraryListener">Value to encode.</param>
        /// <param name="ch">Connection to used for sending.</param>
        /// <param name="brokers">Access to the interface implementation broker.</param>
        public static void Encode(BinaryWriter toSend, ISpotcolorLibraryListener spotcolorLibraryListener, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            // Listeners run the opposite way to libraries. The server holds proxies to listeners
            // that live on the client, so on the server the value must be an IProxy and its stub
            // id is sent back.
            if (ch.IsServer)
            {
                IProxy p = spotcolorLibraryListener as IProxy;
                toSend.Write(p.StubId);
            }
            else
            {
                // On the client the same listener object is reused as the key, so repeated
                // subscriptions map to one stub id.
                IStub stub = ch.GetOrCreateStub(spotcolorLibraryListener, typeof(ISpotcolorLibraryListener), (key, id, handler) => brokers.Colori.MakeSpotcolorLibraryListenerStub(key, id, handler, brokers, spotcolorLibraryListener));
                toSend.Write(stub.Id);
            }
        }

        /// <summary>
        /// Extracts an value of type colori::SpotcolorLibraryListener from the given stream.
        /// </summary>
        /// <param name="data">Stream to decode the value from.</param>
        /// <param name="ch">Connection used for receiving.</param>
        /// <param name="brokers">Access to the interface implementation broker.</param>
        /// <returns>Extracted colori value.</returns>
        public static ISpotcolorLibraryListener Decode(BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            ISpotcolorLibraryListener ret = null;

            int id = data.ReadInt32();
            // On the server the id names a client-side stub, so a proxy is made or reused. On the
            // client the id must name an existing local stub.
            if (ch.IsServer)
            {
                ret = ch.GetOrCreateProxy(id, (stubId, handler) => brokers.Colori.MakeSpotcolorLibraryListenerProxy(stubId, handler, brokers)) as ISpotcolorLibraryListener;
            }
            else
            {
                IStub stub = ch.GetStub(id);
                ret = brokers.Colori.GetSpotcolorLibraryListenerInstance(stub);
            }

            return ret;
        }
    }
}
