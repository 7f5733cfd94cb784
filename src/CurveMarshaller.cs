/*
 * Encodes a list of ints as an Int32 count followed by each value through IntMarshaller, and
 * decodes that layout back into a list in the same order. SizeOf counts the 4-byte prefix plus
 * each element, matching what Encode writes.
 */
using System.Collections.Generic;
using System.IO;

using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori {
    /// <summary>
    /// Marshaller for a list of ints
    /// </summary>
    public static class CurveMarshaller {
        /// <summary>
        /// <see cref="Marshaller.SizeOf(object)"/>
        /// </summary>
        public static int SizeOf(List<int> value) {
            // The 4 is the count prefix, so an empty list needs 4 bytes.
            int result = 4;
            foreach (int element in value) {
                result += IntMarshaller.SizeOf(element);
            }
            return result;
        }

        /// <summary>
        /// <see cref="Marshaller.Encode"/>
        /// </summary>
        public static void Encode(BinaryWriter toSend, List<int> curve, ConnectionHandler ch, IInterfaceBrokers brokers) {
            // Working on a copy keeps the count and the encoded values consistent.
            List<int> tmpList = new List<int>(curve);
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
            // A count Encode could not produce, such as a negative one, throws here; zero yields
            // an empty list.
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
