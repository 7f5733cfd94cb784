/*
 * Writes and reads an IColorDefaults reference as one four-byte id, not as its contents. On a
 * client, Encode sends the stub id held by the proxy. On a server, it registers or reuses a stub
 * for the object and sends that stub's id. Decode reverses this on each side.
 */
using System.IO;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
	public static class ColorDefaultsMarshaller
	{
	/// <summary>
	/// The size is the same for every value, because Encode writes one Int32.
	/// </summary>
	public static int SizeOf(IColorDefaults value)
	{
		return 4; // The stub ID
	}

	public static void Encode(BinaryWriter toSend, IColorDefaults colorDefaults, ConnectionHandler ch, IInterfaceBrokers brokers)
	{
		if(ch.IsServer == false) {
			IProxy colorDefaultsProxy = colorDefaults as IProxy;
			toSend.Write(colorDefaultsProxy.StubId);
		}
		else {
			IStub colorDefaultsStub = ch.GetOrCreateStub(colorDefaults, typeof(IColorDefaults), 
				(key, id, handler) => brokers.Colori.MakeColorDefaultsStub(key, id, handler, brokers, colorDefaults));
			toSend.Write(colorDefaultsStub.Id);
		}
	}

	public static IColorDefaults Decode(BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
	{
		IColorDefaults ret = null;
		int id = data.ReadInt32();
		if (ch.IsServer == false) { // client
			ret = ch.GetOrCreateProxy(id, (stubId, handler) => brokers.Colori.MakeColorDefaultsProxy(stubId, handler, brokers)) as IColorDefaults;
		}
		else { // server 
			IStub iStub = ch.GetStub(id);
			ret = brokers.Colori.GetColorDefaultsInstance(iStub);
		}
		return ret;
	}

	}
}
