/*
 * Converts an ExportColorBarResult to and from a binary stream as the result type followed by the
 * Path string. The three methods share that order, and SizeOf has to count exactly the bytes
 * Encode writes.
 */
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// Writes ResultType, Path, in that order.
    /// </summary>
    public static class ExportColorBarResultMarshaller
    {
        public static int SizeOf(ExportColorBarResult value)
        {
            var size = 0;
            size += BarResultTypeMarshaller.SizeOf(value.ResultType);
            size += StringMarshaller.SizeOf(value.Path);
            return size;
        }

        public static void Encode(System.IO.BinaryWriter toSend, ExportColorBarResult item, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            BarResultTypeMarshaller.Encode(toSend, item.ResultType, ch);
            StringMarshaller.Encode(toSend, item.Path, ch);
        }

        public static ExportColorBarResult Decode(System.IO.BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            var obj = new ExportColorBarResult();
            obj.ResultType = BarResultTypeMarshaller.Decode(data, ch);
            // Path is read second because Encode writes it after ResultType.
            obj.Path = StringMarshaller.Decode(data, ch);
            return obj;
        }
    }
}
