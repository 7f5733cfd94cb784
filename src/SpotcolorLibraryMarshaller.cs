using System.IO;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// Marshalling utility for values of type colori::SpotcolorLibrary.
    /// </summary>
    public static class SpotcolorLibraryMarshaller
    {
        /// <summary>
        /// Calculates the size in bytes of the data needed for sending the given value.
        /// This method is auto-generated and should never be overloaded, as the calculation must match the
        /// respective <c>Encode</c> method exactly.
        /// </summary>
        /// <param name="value">Value to calculate the size of.</param>
        /// <returns>Size of the value in bytes when sent over the network, in bytes.</returns>
        public static int SizeOf(ISpotcolorLibrary value)
        {
            // Always 4 bytes: only an int id is written, never the library contents.
            return 4;
        }

        /// <summary>
        /// Encodes the given value into the given stream in network format.
        /// </summary>
        /// <param name="toSend">Stream to encode the value into.</param>
        /// <param name="spotcolorLibrary">Value to encode.</param>
        /// <param name="ch">Connection to used for sending.</param>
        /// <param name="brokers">Access to the interface implementation broker.</param>
        public static void Encode(BinaryWriter toSend, ISpotcolorLibrary spotcolorLibrary, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            // Libraries live on the server. A client only ever holds proxies to them, so it sends
            // back the proxy's stub id.
            if (!ch.IsServer)
            {
                IProxy p = spotcolorLibrary as IProxy;
                toSend.Write(p.StubId);
            }
            else
            {
                // The server reuses the stub registered for this same library object, so the
                // client sees a stable id for it.
                IStub stub = ch.GetOrCreateStub(spotcolorLibrary, typeof(ISpotcolorLibrary), (key, id, handler) => brokers.Colori.MakeSpotcolorLibraryStub(key, id, handler, brokers, spotcolorLibrary));
                toSend.Write(stub.Id);
            }
        }

        /// <summary>
        /// Extracts an value of type colori::SpotcolorLibrary from the given stream.
        /// </summary>
        /// <param name="data">Stream to decode the value from.</param>
        /// <param name="ch">Connection used for receiving.</param>
        /// <param name="brokers">Access to the interface implementation broker.</param>
        /// <returns>Extracted colori value.</returns>
        public static ISpotcolorLibrary Decode(BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            ISpotcolorLibrary ret = null;

            int id = data.ReadInt32();
            // On the client the id names a server stub and becomes a proxy, reused if one exists.
            // On the server it must name a stub already registered.
            if (!ch.IsServer)
            {
                ret = ch.GetOrCreateProxy(id, (stubId, handler) => brokers.Colori.MakeSpotcolorLibraryProxy(stubId, handler, brokers)) as ISpotcolorLibrary;
            }
            else
            {
                IStub stub = ch.GetStub(id);
                ret = brokers.Colori.GetSpotcolorLibraryInstance(stub);
            }

            return ret;
        }
    }
}
