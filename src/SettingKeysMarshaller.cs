/*
 * Encodes a list of strings as an Int32 count followed by each string through StringMarshaller,
 * and decodes the same layout into a new list. Element order is kept, and SizeOf adds each
 * string's encoded size to the 4-byte prefix so that it matches what Encode writes.
 */
using System.Collections.Generic;
using System.IO;

using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori {
    /// <summary>
    /// Marshaller for a list of strings(Settingkeys)
    /// </summary>
    public static class SettingKeysMarshaller {
        /// <summary>
        /// <see cref="Marshaller.SizeOf(object)"/>
        /// </summary>
        public static int SizeOf(List<string> value) {
            // The 4 covers the count prefix; an empty list therefore needs 4 bytes.
            int result = 4;
            foreach (string element in value) {
                result += StringMarshaller.SizeOf(element);
            }
            return result;
        }

        /// <summary>
        /// <see cref="Marshaller.Encode"/>
        /// </summary>
        public static void Encode(BinaryWriter toSend, List<string> settingKeys, ConnectionHandler ch, IInterfaceBrokers brokers) {
            // Working from a copy keeps the count and the encoded strings consistent.
            List<string> tmpList = new List<string>(settingKeys);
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
            // A negative count throws because Encode cannot produce one; zero returns an empty
            // list.
            if (tmpCount < 0) {
                throw new InvalidDataException("Negative element count: " + tmpCount);
            }
            List<string> tmpList = new List<string>();

            for (int i = 0; i < tmpCount; i++) {
                // Strings are read back in order and appended one at a time.
                tmpList.Add(StringMarshaller.Decode(data, ch));
            }

            return tmpList;
        }
    }
}
