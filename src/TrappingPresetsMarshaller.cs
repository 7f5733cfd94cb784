/*
 * Sends a trapping presets object over the connection as an int stub id and turns the id back into
 * an object. Here the real object is on the server. The client writes the StubId of the proxy it
 * holds, and the server gets or creates a stub for its instance and writes that stub's id. Decode
 * gives the client a proxy and the server the instance behind the stub.
 */
using Ixvera.Proglibs.Dus;
using Ixvera.Proglibs.Ipc2;
using System.IO;


namespace Ixvera.IFace.Colori
{
	public static class TrappingPresetsMarshaller
	{
		public static int SizeOf(ITrappingPresets value)
		{
			// Only the int stub id is written, whatever the object is.
			int size = IntMarshaller.minSize;
			return size;
		}
	
		public static void Encode(BinaryWriter toSend, ITrappingPresets trappingPresets, ConnectionHandler ch, IInterfaceBrokers brokers)
		{
			if (!ch.IsServer)
			{
				IProxy temp = trappingPresets as IProxy;
				toSend.Write(temp.StubId);
			}
			else 
			{
				IStub stub = ch.GetOrCreateStub(trappingPresets, typeof(ITrappingPresets), (key, id, handler) =>
				{
					return brokers.Colori.MakeTrappingPresetsStub(key, id, handler, brokers, trappingPresets);
				});
	
				toSend.Write(stub.Id);
			}	
		}
	
		public static ITrappingPresets Decode(BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
		{
			ITrappingPresets trappingPresets = null;
			int stubId = data.ReadInt32();
	
			if (!ch.IsServer)
				trappingPresets = ch.GetOrCreateProxy(stubId, (id, handler) => brokers.Colori.MakeTrappingPresetsProxy(id, handler, brokers)) as ITrappingPresets;
			else 
			{
				IStub stub = ch.GetStub(stubId);
				// The server asks the brokers for the instance held behind the stub it looked up.
				trappingPresets = brokers.Colori.GetTrappingPresetsInstance(stub);
			}
	
			return trappingPresets;
		}
	}
}
