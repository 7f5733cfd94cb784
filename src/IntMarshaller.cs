/*
 * Writes and reads a 32-bit int as four bytes, the unit that RGBMarshaller and CMYKMarshaller use
 * for every colour channel.
 */
using System.IO;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
	internal static class IntMarshaller
	{
		internal const int minSize = 4;

		internal static int SizeOf(int value)
		{
			return sizeof(int);
		}
		
		internal static void Encode(BinaryWriter toSend, int value, ConnectionHandler ch)
		{
		    toSend.Write(value);
		}
		
		internal static int Decode(BinaryReader data, ConnectionHandler ch)
		{
		    return data.ReadInt32();
		}
	}
}
