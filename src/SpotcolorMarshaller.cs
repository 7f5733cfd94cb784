/*
 * Sends an ISpotcolor across the connection as a 4-byte Int32 stub id instead of the object
 * itself. On the server, Encode registers or reuses a stub and writes its id, and Decode maps a
 * received id back to that stub's instance. On the client, Encode writes the proxy's StubId, and
 * Decode turns ids into proxies.
 */
using System.IO;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
	public static class SpotcolorMarshaller
	{
		public static int SizeOf(ISpotcolor value)
		{
			return 4; // it's an IntMarshaller.SizeOf(stubId)
		}

		public static void Encode(BinaryWriter toSend, ISpotcolor spotcolor, ConnectionHandler ch, IInterfaceBrokers brokers)
		{
			if (ch.IsServer)
			{
				var stub = ch.GetOrCreateStub(spotcolor, typeof(ISpotcolor), (key, id, handler) => brokers.Colori.MakeSpotcolorStub(key, id, handler, brokers, spotcolor));
				toSend.Write(stub.Id);
			}
			else
			{
				var proxy = spotcolor as IProxy;
				toSend.Write(proxy.StubId);
			}
		}

		public static ISpotcolor Decode(BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
		{
			ISpotcolor result = null;
			int stubId = data.ReadInt32();
			if (!ch.IsServer)
			{
				// Create or get proxy
				result = ch.GetOrCreateProxy(stubId, (id, handler) => brokers.Colori.MakeSpotcolorProxy(id, handler, brokers)) as ISpotcolor;
			}
			else
			{
				// Get stub
				var stub = ch.GetStub(stubId);
				result = brokers.Colori.GetSpotcolorInstance(stub);
			}
			return result;
		}
	}
}
