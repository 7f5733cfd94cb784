/*
 * Frames a string as a 4-byte length prefix followed by its UTF-8 bytes, so Decode knows how many
 * bytes to read.
 */
using System.IO;
using System.Text;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
	internal static class StringMarshaller
	{
		internal static int SizeOf(string value)
		{
		    // The length counts UTF-8 bytes, not chars, so "é" gives 4 + 2 = 6.
		    var size = sizeof(int);
		    size += Encoding.UTF8.GetByteCount(value);
			return size;
		}
		
		internal static void Encode(BinaryWriter toSend, string value, ConnectionHandler ch)
		{
		    var data = Encoding.UTF8.GetBytes(value);
		    toSend.Write(data.Length);
		    toSend.Write(data);
		}
		
		internal static string Decode(BinaryReader data, ConnectionHandler ch)
		{
		    var size = data.ReadInt32();
		    var bytes = data.ReadBytes(size);

		    return Encoding.UTF8.GetString(bytes);
        }
	}
}
