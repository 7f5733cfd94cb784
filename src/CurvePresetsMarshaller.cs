/*
 * Mirrors the listener case, but here the real curve presets object lives on the server. On the
 * server, Encode registers a stub and writes its id, and Decode maps an incoming id back to that
 * stub's instance. On the client, Encode writes a proxy's StubId, and Decode gets or creates a
 * proxy for the id.
 */
using System.IO;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    /// <summary>Static class to take marshal/demarshal CurvePresets.</summary>
    public static class CurvePresetsMarshaller
    {
        /// <summary>Returns the size of a CurvePresets.</summary>
        public static int SizeOf(ICurvePresets value)
        {
            // One four-byte id, regardless of the value.
            return sizeof(int);
        }

        /// <summary>Encodes a CurvePresets.</summary>
        public static void Encode(BinaryWriter toSend, ICurvePresets curvePresets, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            if (!ch.IsServer)
            {
                // On the client the value is expected to be a proxy from Decode, whose StubId
                // names the server's stub.
                var proxy = curvePresets as IProxy;
                toSend.Write(proxy.StubId);
            }
            else
            {
                var stub = ch.GetOrCreateStub(curvePresets, typeof (ICurvePresets), (key,id,handler) => brokers.Colori.MakeCurvePresetsStub(key,id,handler,brokers,curvePresets));
                toSend.Write(stub.Id);
            }
        }

        /// <summary>Decodes a CurvePresets.</summary>
        public static ICurvePresets Decode(BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            ICurvePresets result = null;
            var stubId = data.ReadInt32();
            if (!ch.IsServer)
            {
                result = ch.GetOrCreateProxy(stubId, (id,handler) => brokers.Colori.MakeCurvePresetsProxy(id,handler,brokers)) as ICurvePresets;
            }
            else
            {
                var stub = ch.GetStub(stubId);
                result = brokers.Colori.GetCurvePresetsInstance(stub);
            }
            return result;
        }
    }
}
