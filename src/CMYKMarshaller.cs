/*
 * Serializes a CMYK as four IntMarshaller ints, written and read in the order C, M, Y, K.
 */
using System.IO;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
	public static class CMYKMarshaller
	{
		public static int SizeOf(CMYK value)
		{
			// Four 4-byte channels give a fixed size of 16 bytes.
			int size = 0;
			size += IntMarshaller.SizeOf(value.C);
			size += IntMarshaller.SizeOf(value.M);
			size += IntMarshaller.SizeOf(value.Y);
			size += IntMarshaller.SizeOf(value.K);
			return size;
		}
		
		public static void Encode(BinaryWriter toSend, CMYK item, ConnectionHandler ch)
		{
			IntMarshaller.Encode(toSend, item.C, ch);
			IntMarshaller.Encode(toSend, item.M, ch);
			IntMarshaller.Encode(toSend, item.Y, ch);
			IntMarshaller.Encode(toSend, item.K, ch);
		}
		
		public static CMYK Decode(BinaryReader data, ConnectionHandler ch)
		{
			// Initializers run top to bottom, so the channels are read in the same order Encode
			// wrote them.
			return new CMYK
			{
				C = IntMarshaller.Decode(data, ch),
				M = IntMarshaller.Decode(data, ch),
				Y = IntMarshaller.Decode(data, ch),
				K = IntMarshaller.Decode(data, ch),
			};
		}
	}
}
