/*
 * Turns a list of strings into a four-byte count followed by each string as StringMarshaller
 * encodes it, and back again. SettingValuesListMarshaller uses this for each inner list, so a
 * change to this layout also changes the nested format.
 */
using System.Collections.Generic;
using System.IO;

using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori {
    /// <summary>
    /// Marshaller for a list of strings(setting values)
    /// </summary>
    public static class SettingValuesMarshaller {
        /// <summary>
        /// <see cref="Marshaller.SizeOf(object)"/>
        /// </summary>
        public static int SizeOf(List<string> value) {
            // The count prefix takes 4 bytes; each string adds its encoded size.
            int result = 4;
            foreach (string element in value) {
                result += StringMarshaller.SizeOf(element);
            }
            return result;
        }

        /// <summary>
        /// <see cref="Marshaller.Encode"/>
        /// </summary>
        public static void Encode(BinaryWriter toSend, List<string> settingValues, ConnectionHandler ch, IInterfaceBrokers brokers) {
            // The copy makes the count written match the strings encoded.
            List<string> tmpList = new List<string>(settingValues);
            int tmpCount = tmpList.Count;

            toSend.Write(tmpCount);
            foreach (string a in tmpList) {
                StringMarshaller.Encode(toSend, a, ch);
            }
        }

        /// <summary>
        /// <see cref="Marshaller.Decode"/>
        /// </summary>
        public static List<string> Decode(BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers) {
            int tmpCount = data.ReadInt32();
            // Rejects a negative count, which Encode never writes; zero returns an empty list.
            if (tmpCount < 0) {
                throw new InvalidDataException("Negative element count: " + tmpCount);
            }
            List<string> tmpList = new List<string>();

            for (int i = 0; i < tmpCount; i++) {
                // Strings are appended in the order they were written.
                tmpList.Add(StringMarshaller.Decode(data, ch));
            }

            return tmpList;
        }
    }
}
