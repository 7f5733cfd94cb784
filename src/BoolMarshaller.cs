/*
 * Writes and reads a bool as a single byte, so SizeOf always reports 1 to match what Encode
 * writes.
 */
using System.IO;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
	internal static class BoolMarshaller
	{
		internal static int SizeOf(bool value)
		{
			return 1;
		}
		
		internal static void Encode(BinaryWriter toSend, bool value, ConnectionHandler ch)
		{
		    toSend.Write(value);
		}
		
		internal static bool Decode(BinaryReader data, ConnectionHandler ch)
		{
		    return data.ReadBoolean();
		}
	}
}
