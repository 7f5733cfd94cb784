/*
 * Converts a list of SettingItem values to and from a four-byte element count followed by each
 * item as SettingItemMarshaller writes it, passing along the connection handler and brokers.
 * SizeOf, Encode and Decode all rely on this one layout, with the count always coming before the
 * items.
 */
using System.Collections.Generic;
using System.IO;

using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori {
    /// <summary>
    /// Marshaller for a list of SettingItems
    /// </summary>
    public static class SettingItemsMarshaller {
        /// <summary>
        /// <see cref="Marshaller.SizeOf(object)"/>
        /// </summary>
        public static int SizeOf(List<SettingItem> value) {
            // The count prefix takes 4 bytes, so an empty list measures 4.
            int result = 4;
            foreach (SettingItem element in value) {
                result += SettingItemMarshaller.SizeOf(element);
            }
            return result;
        }

        /// <summary>
        /// <see cref="Marshaller.Encode"/>
        /// </summary>
        public static void Encode(BinaryWriter toSend, List<SettingItem> settingItems, ConnectionHandler ch, IInterfaceBrokers brokers) {
            // The copy ensures the count written matches the number of items encoded.
            List<SettingItem> tmpList = new List<SettingItem>(settingItems);
            int tmpCount = tmpList.Count;

            toSend.Write(tmpCount);
            foreach (SettingItem a in tmpList) {
                SettingItemMarshaller.Encode(toSend, a, ch, brokers);
            }
        }

        /// <summary>
        /// <see cref="Marshaller.Decode"/>
        /// </summary>
        public static List<SettingItem> Decode(BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers) {
            int tmpCount = data.ReadInt32();
            // Encode never writes a negative count, so a negative value throws; zero yields an
            // empty list.
            if (tmpCount < 0) {
                throw new InvalidDataException("Negative element count: " + tmpCount);
            }
            List<SettingItem> tmpList = new List<SettingItem>();

            for (int i = 0; i < tmpCount; i++) {
                // Items are rebuilt and appended in their written order.
                tmpList.Add(SettingItemMarshaller.Decode(data, ch, brokers));
            }

            return tmpList;
        }
    }
}
