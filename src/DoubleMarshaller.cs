/*
 * Writes and reads a double as its 8-byte binary form through BinaryWriter and BinaryReader, and
 * SizeOf reports those 8 bytes.
 */
using System.IO;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
	internal static class DoubleMarshaller
	{
		internal static int SizeOf(double value)
		{
			return sizeof(double);
		}
		
		internal static void Encode(BinaryWriter toSend, double value, ConnectionHandler ch)
		{
		    toSend.Write(value);
		}
		
		internal static double Decode(BinaryReader data, ConnectionHandler ch)
		{
		    return data.ReadDouble();
		}
	}
}
