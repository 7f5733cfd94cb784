/*
 * Copies one byte to the writer and reads one back; SizeOf and minSize both give 1, the byte count
 * Encode produces.
 */
using System.IO;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
	internal static class ByteMarshaller
	{
		internal const int minSize = 1;

		internal static int SizeOf(byte value)
		{
			return sizeof(byte);
		}
		
		internal static void Encode(BinaryWriter toSend, byte value, ConnectionHandler ch)
		{
		    toSend.Write(value);
		}
		
		internal static byte Decode(BinaryReader data, ConnectionHandler ch)
		{
		    return data.ReadByte();
		}
	}
}
