/*
 * Converts a GetColorBarResult to and from a binary stream: the result type, a one-byte presence
 * flag, and then the color bar only when one is set. Encode writes the flag from whether ColorBar
 * is null, and Decode reads that flag to decide whether to read a color bar at all, so the two
 * must stay in step.
 */
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// Writes ResultType, ColorBar, in that order.
    /// </summary>
    public static class GetColorBarResultMarshaller
    {
        public static int SizeOf(GetColorBarResult value)
        {
            var size = 0;
            size += BarResultTypeMarshaller.SizeOf(value.ResultType);
            // The flag byte is always written; ColorBar follows it only when it is set.
            size += 1;
            // With no color bar the total is the result type's size plus 1; with a bar,
            // ColorBarMarshaller's size is added on top of that.
            if (value.ColorBar != null)
            {
                size += ColorBarMarshaller.SizeOf(value.ColorBar);
            }
            return size;
        }

        public static void Encode(System.IO.BinaryWriter toSend, GetColorBarResult item, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            BarResultTypeMarshaller.Encode(toSend, item.ResultType, ch);
            // BinaryWriter writes a bool as one byte, which matches the 1 that SizeOf counts for
            // the flag.
            toSend.Write(item.ColorBar != null);
            if (item.ColorBar != null)
            {
                ColorBarMarshaller.Encode(toSend, item.ColorBar, ch, brokers);
            }
        }

        public static GetColorBarResult Decode(System.IO.BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            var obj = new GetColorBarResult();
            obj.ResultType = BarResultTypeMarshaller.Decode(data, ch);
            // When the flag is false nothing more is read, and ColorBar keeps its default of null
            // on the new object.
            if (data.ReadBoolean())
            {
                obj.ColorBar = ColorBarMarshaller.Decode(data, ch, brokers);
            }
            return obj;
        }
    }
}
