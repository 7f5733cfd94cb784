/*
 * Encodes a single list of ints as a four-byte count followed by each value via IntMarshaller, and
 * decodes the same layout. DeviceColorListMarshaller calls this once per inner list, so a change
 * to this layout changes that format too.
 */
using System.Collections.Generic;
using System.IO;

using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori {
    /// <summary>
    /// Marshaller for a list of int
    /// </summary>
    public static class DeviceColorMarshaller {
        /// <summary>
        /// <see cref="Marshaller.SizeOf(object)"/>
        /// </summary>
        public static int SizeOf(List<int> value) {
            // 4 bytes for the count prefix; an empty list therefore sizes to 4.
            int result = 4;
            foreach (int element in value) {
                result += IntMarshaller.SizeOf(element);
            }
            return result;
        }

        /// <summary>
        /// <see cref="Marshaller.Encode"/>
        /// </summary>
        public static void Encode(BinaryWriter toSend, List<int> deviceColor, ConnectionHandler ch, IInterfaceBrokers brokers) {
            // The copy keeps the count written and the values encoded in agreement.
            List<int> tmpList = new List<int>(deviceColor);
            int tmpCount = tmpList.Count;

            toSend.Write(tmpCount);
            foreach (int a in tmpList) {
                IntMarshaller.Encode(toSend, a, ch);
            }
        }

        /// <summary>
        /// <see cref="Marshaller.Decode"/>
        /// </summary>
        public static List<int> Decode(BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers) {
            int tmpCount = data.ReadInt32();
            // Encode never writes a negative count, so a negative value throws; zero yields an
            // empty list.
            if (tmpCount < 0) {
                throw new InvalidDataException("Negative element count: " + tmpCount);
            }
            List<int> tmpList = new List<int>();

            for (int i = 0; i < tmpCount; i++) {
                tmpList.Add(IntMarshaller.Decode(data, ch));
            }

            return tmpList;
        }
    }
}
