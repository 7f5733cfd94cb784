/*
 * Passes an IProfiles reference over the connection as a single stub id. On the server, Encode
 * sends the id of a stub around the object and Decode returns the stub's object; on the client,
 * Encode sends a proxy's id and Decode reuses or builds a proxy for the id it reads.
 */
namespace Ixvera.IFace.Colori
{
	public static class ProfilesMarshaller
	{
		public static int SizeOf(IProfiles value)
		{
			// Fixed size of the one Int32 id.
			return 4;
		}

		public static void Encode(System.IO.BinaryWriter toSend, IProfiles profiles,
			Ixvera.Proglibs.Ipc2.ConnectionHandler ch, IInterfaceBrokers brokers)
		{
			if (ch.IsServer)
			{
				var stub = ch.GetOrCreateStub(profiles, typeof(IProfiles), (key, id, handler) =>
				{
					return brokers.Colori.MakeProfilesStub(key, id, handler, brokers, profiles);
				});

				toSend.Write(stub.Id);
			}
			else
			{
				var proxy = profiles as Ixvera.Proglibs.Ipc2.IProxy;
				toSend.Write(proxy.StubId);
			}
		}

		public static IProfiles Decode(System.IO.BinaryReader data, Ixvera.Proglibs.Ipc2.ConnectionHandler ch, IInterfaceBrokers brokers)
		{
			IProfiles result = null;
			int instanceId = data.ReadInt32();
			if (ch.IsServer)
			{
				var stub = ch.GetStub(instanceId);
				result = brokers.Colori.GetProfilesInstance(stub);
			}
			else
			{
				result = ch.GetOrCreateProxy(instanceId, (stubId, handler) =>
				{
					return brokers.Colori.MakeProfilesProxy(stubId, handler, brokers);
				}) as IProfiles;
			}
			return result;
		}
	}
}
