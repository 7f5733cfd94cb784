/*
 * Turns a list of bools into a four-byte count followed by each element as BoolMarshaller encodes
 * it, and rebuilds the list from that layout. SizeOf has to report the same byte total that Encode
 * writes, and Decode must read the fields in the same order.
 */
using System.Collections.Generic;
using System.IO;

using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori {
    /// <summary>
    /// Marshaller for a list of bools
    /// </summary>
    public static class BooleanListMarshaller {
        /// <summary>
        /// <see cref="Marshaller.SizeOf(object)"/>
        /// </summary>
        public static int SizeOf(List<bool> value) {
            // The 4 covers the Int32 count that Encode writes first; each element then adds its
            // own encoded size.
            int result = 4;
            foreach (bool element in value) {
                result += BoolMarshaller.SizeOf(element);
            }
            return result;
        }

        /// <summary>
        /// <see cref="Marshaller.Encode"/>
        /// </summary>
        public static void Encode(BinaryWriter toSend, List<bool> booleanList, ConnectionHandler ch, IInterfaceBrokers brokers) {
            // The copy keeps the written count and the encoded elements consistent with each
            // other.
            List<bool> tmpList = new List<bool>(booleanList);
            int tmpCount = tmpList.Count;

            toSend.Write(tmpCount);
            foreach (bool a in tmpList) {
                BoolMarshaller.Encode(toSend, a, ch);
            }
        }

        /// <summary>
        /// <see cref="Marshaller.Decode"/>
        /// </summary>
        public static List<bool> Decode(BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers) {
            int tmpCount = data.ReadInt32();
            // A count below zero cannot come from Encode, so decoding stops here rather than
            // looping.
            if (tmpCount < 0) {
                throw new InvalidDataException("Negative element count: " + tmpCount);
            }
            List<bool> tmpList = new List<bool>();

            for (int i = 0; i < tmpCount; i++) {
                tmpList.Add(BoolMarshaller.Decode(data, ch));
            }

            return tmpList;
        }
    }
}
