/*
 * Serializes an RGB as three IntMarshaller ints, written and read in the order R, G, B, the same
 * scheme CMYKMarshaller uses.
 */
using System.IO;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
	public static class RGBMarshaller
	{
		public static int SizeOf(RGB value)
		{
			// Three 4-byte channels give a fixed size of 12 bytes.
			int size = 0;
			size += IntMarshaller.SizeOf(value.R);
			size += IntMarshaller.SizeOf(value.G);
			size += IntMarshaller.SizeOf(value.B);
			return size;
		}
		
		public static void Encode(BinaryWriter toSend, RGB item, ConnectionHandler ch)
		{
			IntMarshaller.Encode(toSend, item.R, ch);
			IntMarshaller.Encode(toSend, item.G, ch);
			IntMarshaller.Encode(toSend, item.B, ch);
		}
		
		public static RGB Decode(BinaryReader data, ConnectionHandler ch)
		{
			// Reads follow the initializer order, so they match the order Encode writes.
			return new RGB
			{
				R = IntMarshaller.Decode(data, ch),
				G = IntMarshaller.Decode(data, ch),
				B = IntMarshaller.Decode(data, ch),
			};
		}
	}
}
