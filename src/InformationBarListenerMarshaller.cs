/*
 * Sends an information bar listener over the connection as an int stub id and turns the id back
 * into a listener. The listener's real object is on the client. The client registers a stub for
 * its local listener and writes that stub's id. The server holds only a proxy and writes the
 * proxy's StubId. Decode reverses this: the server gets a proxy and the client gets back its own
 * instance.
 */
using Ixvera.Proglibs.Dus;
using Ixvera.Proglibs.Ipc2;
using System.IO;


namespace Ixvera.IFace.Colori
{
	public static class InformationBarListenerMarshaller
	{
		public static int SizeOf(IInformationBarListener value)
		{
			// Only the int stub id goes on the wire, so the size is one int's minimum whatever the
			// listener is.
			int size = IntMarshaller.minSize;
			return size;
		}
	
		public static void Encode(BinaryWriter toSend, IInformationBarListener informationBarListener, ConnectionHandler ch, IInterfaceBrokers brokers)
		{
			if (ch.IsServer)
			{
				IProxy temp = informationBarListener as IProxy;
				toSend.Write(temp.StubId);
			}
			else 
			{
				// The stub is looked up by the listener object, and created only if none exists,
				// so the same listener can map to its existing stub.
				IStub stub = ch.GetOrCreateStub(informationBarListener, typeof(IInformationBarListener), (key, id, handler) =>
				{
					return brokers.Colori.MakeInformationBarListenerStub(key, id, handler, brokers, informationBarListener);
				});
	
				toSend.Write(stub.Id);
			}	
		}
	
		public static IInformationBarListener Decode(BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
		{
			IInformationBarListener informationBarListener = null;
			int stubId = data.ReadInt32();
	
			if (ch.IsServer)
				informationBarListener = ch.GetOrCreateProxy(stubId, (id, handler) => brokers.Colori.MakeInformationBarListenerProxy(id, handler, brokers)) as IInformationBarListener;
			else 
			{
				IStub stub = ch.GetStub(stubId);
				informationBarListener = brokers.Colori.GetInformationBarListenerInstance(stub);
			}
	
			return informationBarListener;
		}
	}
}
