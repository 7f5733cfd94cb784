/*
 * Writes and reads an IColorValidation on the wire as a 4-byte stub ID. A client sends its proxy's
 * StubId and wraps received IDs in proxies. A server registers or reuses a stub for the local
 * object, and resolves received IDs back to the object behind that stub.
 */
using System;
using System.IO;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori {
	/// <internal />
	public static class ColorValidationMarshaller {
		public static Int32 SizeOf(IColorValidation value) {
			return 4;
		}
		
		public static void Encode(BinaryWriter toSend, IColorValidation colorValidation, ConnectionHandler ch, IInterfaceBrokers brokers) {
			// On a client the value must implement IProxy, and only its StubId is written.
			if (!ch.IsServer) {
				IProxy proxy = colorValidation as IProxy;
				toSend.Write(proxy.StubId);
			} else {
				IStub stub = ch.GetOrCreateStub(colorValidation, typeof(IColorValidation), (key, id, handler) => brokers.Colori.MakeColorValidationStub(key, id, handler, brokers, colorValidation));
				toSend.Write(stub.Id);
			}
		}

		public static IColorValidation Decode(BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers) {
			IColorValidation colorValidation = null;
			int stubId = data.ReadInt32();

			if (!ch.IsServer) {
				colorValidation = ch.GetOrCreateProxy(stubId, (id, handler) => brokers.Colori.MakeColorValidationProxy(id, handler, brokers)) as IColorValidation;
			} else {
				IStub stub = ch.GetStub(stubId);
				colorValidation = brokers.Colori.GetColorValidationInstance(stub);
			}
			return colorValidation;
		}
	}
}
