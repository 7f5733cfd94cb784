/*
 * Converts a GetInformationBarResult to and from a binary stream: the result type, a one-byte
 * flag, and the information bar only when it is not null. Encode sets the flag from the null
 * check, and Decode reads the flag before deciding whether to read an InformationBar, so both
 * sides must agree on this layout.
 */
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// Writes ResultType, InformationBar, in that order.
    /// </summary>
    public static class GetInformationBarResultMarshaller
    {
        public static int SizeOf(GetInformationBarResult value)
        {
            var size = 0;
            size += BarResultTypeMarshaller.SizeOf(value.ResultType);
            // The flag byte is always written; InformationBar follows it only when it is set.
            size += 1;
            // With no bar, the size is the result type's size plus the flag byte; a present bar
            // adds its own encoded size.
            if (value.InformationBar != null)
            {
                size += InformationBarMarshaller.SizeOf(value.InformationBar);
            }
            return size;
        }

        public static void Encode(System.IO.BinaryWriter toSend, GetInformationBarResult item, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            BarResultTypeMarshaller.Encode(toSend, item.ResultType, ch);
            // BinaryWriter writes this bool as one byte, which matches the flag byte counted in
            // SizeOf.
            toSend.Write(item.InformationBar != null);
            if (item.InformationBar != null)
            {
                InformationBarMarshaller.Encode(toSend, item.InformationBar, ch, brokers);
            }
        }

        public static GetInformationBarResult Decode(System.IO.BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            var obj = new GetInformationBarResult();
            obj.ResultType = BarResultTypeMarshaller.Decode(data, ch);
            // When the flag is false no bar follows, and InformationBar is left at its default of
            // null.
            if (data.ReadBoolean())
            {
                obj.InformationBar = InformationBarMarshaller.Decode(data, ch, brokers);
            }
            return obj;
        }
    }
}
