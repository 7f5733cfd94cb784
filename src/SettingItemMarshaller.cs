/*
 * SizeOf, Encode and Decode follow one field order, so an exactly sized buffer is filled
 * completely and read back in step.
 */
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// Writes Key, Values, in that order.
    /// </summary>
    public static class SettingItemMarshaller
    {
        public static int SizeOf(SettingItem value)
        {
            var size = 0;
            size += StringMarshaller.SizeOf(value.Key);
            size += SettingValuesMarshaller.SizeOf(value.Values);
            return size;
        }

        public static void Encode(System.IO.BinaryWriter toSend, SettingItem item, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            StringMarshaller.Encode(toSend, item.Key, ch);
            // Values goes through SettingValuesMarshaller, which also receives the brokers.
            SettingValuesMarshaller.Encode(toSend, item.Values, ch, brokers);
        }

        public static SettingItem Decode(System.IO.BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            var obj = new SettingItem();
            obj.Key = StringMarshaller.Decode(data, ch);
            obj.Values = SettingValuesMarshaller.Decode(data, ch, brokers);
            return obj;
        }
    }
}
