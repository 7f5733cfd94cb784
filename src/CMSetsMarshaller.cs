/*
 * Sends an ICMSets reference as one stub id and resolves it back. The server side wraps objects in
 * stubs and maps incoming ids to their objects; the client side sends a proxy's id and reuses or
 * builds proxies for incoming ids.
 */
namespace Ixvera.IFace.Colori
{
	public static class CMSetsMarshaller
	{
		public static int SizeOf(ICMSets value)
		{
			// Always one Int32 id, so four bytes.
			return 4;
		}

		public static void Encode(System.IO.BinaryWriter toSend, ICMSets cMSets,
			Ixvera.Proglibs.Ipc2.ConnectionHandler ch, IInterfaceBrokers brokers)
		{
			if (ch.IsServer)
			{
				var stub = ch.GetOrCreateStub(cMSets, typeof(ICMSets), (key, id, handler) =>
				{
					return brokers.Colori.MakeCMSetsStub(key, id, handler, brokers, cMSets);
				});

				toSend.Write(stub.Id);
			}
			else
			{
				// On the client the value must implement IProxy, since only its stub id is sent.
				var proxy = cMSets as Ixvera.Proglibs.Ipc2.IProxy;
				toSend.Write(proxy.StubId);
			}
		}

		public static ICMSets Decode(System.IO.BinaryReader data, Ixvera.Proglibs.Ipc2.ConnectionHandler ch, IInterfaceBrokers brokers)
		{
			ICMSets result = null;
			int instanceId = data.ReadInt32();
			if (ch.IsServer)
			{
				var stub = ch.GetStub(instanceId);
				result = brokers.Colori.GetCMSetsInstance(stub);
			}
			else
			{
				result = ch.GetOrCreateProxy(instanceId, (stubId, handler) =>
				{
					return brokers.Colori.MakeCMSetsProxy(stubId, handler, brokers);
				}) as ICMSets;
			}
			return result;
		}
	}
}
