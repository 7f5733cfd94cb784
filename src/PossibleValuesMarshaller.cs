/*
 * Converts PossibleValues to and from a binary stream by passing its list of string lists to a
 * settings-list marshaller, so that marshaller alone sets the layout and size.
 */
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// Writes Values, in that order.
    /// </summary>
    public static class PossibleValuesMarshaller
    {
        public static int SizeOf(PossibleValues value)
        {
            var size = 0;
            // The size depends on how many inner lists there are and on the strings they hold, as
            // counted by the list marshaller.
            size += SettingValuesListMarshaller.SizeOf(value.Values);
            return size;
        }

        public static void Encode(System.IO.BinaryWriter toSend, PossibleValues item, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            SettingValuesListMarshaller.Encode(toSend, item.Values, ch, brokers);
        }

        public static PossibleValues Decode(System.IO.BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            var obj = new PossibleValues();
            obj.Values = SettingValuesListMarshaller.Decode(data, ch, brokers);
            return obj;
        }
    }
}
