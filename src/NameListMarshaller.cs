/*
 * Turns a list of strings into a four-byte count followed by each string as StringMarshaller
 * encodes it, and reads that layout back into a new list. Each string's size comes from
 * StringMarshaller, so SizeOf adds those to the 4-byte prefix, matching Encode's output.
 */
using System.Collections.Generic;
using System.IO;

using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori {
    /// <summary>
    /// Marshaller for a list of strings(Nameslits)
    /// </summary>
    public static class NameListMarshaller {
        /// <summary>
        /// <see cref="Marshaller.SizeOf(object)"/>
        /// </summary>
        public static int SizeOf(List<string> value) {
            // The 4 covers the count; each string then adds its own encoded size.
            int result = 4;
            foreach (string element in value) {
                result += StringMarshaller.SizeOf(element);
            }
            return result;
        }

        /// <summary>
        /// <see cref="Marshaller.Encode"/>
        /// </summary>
        public static void Encode(BinaryWriter toSend, List<string> nameList, ConnectionHandler ch, IInterfaceBrokers brokers) {
            // Encoding from a copy ties the written count to exactly the strings that follow.
            List<string> tmpList = new List<string>(nameList);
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
                // Strings are decoded one after another in the written order.
                tmpList.Add(StringMarshaller.Decode(data, ch));
            }

            return tmpList;
        }
    }
}
