/*
 * Writes a list of string lists as an outer four-byte count followed by each inner list as
 * SettingValuesMarshaller encodes it, so every inner list has its own count prefix. For example,
 * one empty inner list takes 4 + 4 = 8 bytes. Decode reads the outer count and then rebuilds each
 * inner list in turn.
 */
using System.Collections.Generic;
using System.IO;

using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori {
    /// <summary>
    /// Marshaller for a list of string lists
    /// </summary>
    public static class SettingValuesListMarshaller {
        /// <summary>
        /// <see cref="Marshaller.SizeOf(object)"/>
        /// </summary>
        public static int SizeOf(List<List<string>> value) {
            // 4 bytes for the outer count; each inner list adds its own 4-byte prefix and its
            // strings.
            int result = 4;
            foreach (List<string> element in value) {
                result += SettingValuesMarshaller.SizeOf(element);
            }
            return result;
        }

        /// <summary>
        /// <see cref="Marshaller.Encode"/>
        /// </summary>
        public static void Encode(BinaryWriter toSend, List<List<string>> settingValuesList, ConnectionHandler ch, IInterfaceBrokers brokers) {
            // Only the outer list is copied; the inner lists are handed to the inner marshaller as
            // they are.
            List<List<string>> tmpList = new List<List<string>>(settingValuesList);
            int tmpCount = tmpList.Count;

            toSend.Write(tmpCount);
            foreach (List<string> a in tmpList) {
                SettingValuesMarshaller.Encode(toSend, a, ch, brokers);
            }
        }

        /// <summary>
        /// <see cref="Marshaller.Decode"/>
        /// </summary>
        public static List<List<string>> Decode(BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers) {
            int tmpCount = data.ReadInt32();
            // A negative outer count throws; zero gives an empty outer list.
            if (tmpCount < 0) {
                throw new InvalidDataException("Negative element count: " + tmpCount);
            }
            List<List<string>> tmpList = new List<List<string>>();

            for (int i = 0; i < tmpCount; i++) {
                // Inner lists are decoded in order, each reading its own count first.
                tmpList.Add(SettingValuesMarshaller.Decode(data, ch, brokers));
            }

            return tmpList;
        }
    }
}
