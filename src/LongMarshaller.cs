/*
 * Writes and reads a 64-bit long as eight bytes through BinaryWriter and BinaryReader, and SizeOf
 * reports that fixed eight-byte width.
 */
using System.IO;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
	internal static class LongMarshaller
	{
		internal static int SizeOf(long value)
		{
			return sizeof(long);
		}
		
		internal static void Encode(BinaryWriter toSend, long value, ConnectionHandler ch)
		{
		    toSend.Write(value);
		}
		
		internal static long Decode(BinaryReader data, ConnectionHandler ch)
		{
		    return data.ReadInt64();
		}
	}
}
