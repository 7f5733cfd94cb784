/*
 * Encodes a list of ints as an Int32 count followed by each element through IntMarshaller, and
 * decodes the same layout into a new list. SizeOf must stay in step with Encode, because both the
 * 4-byte prefix and the per-element sizes are counted there.
 */
using System.Collections.Generic;
using System.IO;

using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori {
    /// <summary>
    /// Marshaller for a list of int
    /// </summary>
    public static class ColorMappingGroupIdListMarshaller {
        /// <summary>
        /// <see cref="Marshaller.SizeOf(object)"/>
        /// </summary>
        public static int SizeOf(List<int> value) {
            // 4 bytes for the count prefix; for an empty list this is the whole size.
            int result = 4;
            foreach (int element in value) {
                result += IntMarshaller.SizeOf(element);
            }
            return result;
        }

        /// <summary>
        /// <see cref="Marshaller.Encode"/>
        /// </summary>
        public static void Encode(BinaryWriter toSend, List<int> colorMappingGroupIdList, ConnectionHandler ch, IInterfaceBrokers brokers) {
            // Copying first ties the count written below to exactly the elements that get encoded.
            List<int> tmpList = new List<int>(colorMappingGroupIdList);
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
            // Only a non-negative count can have been produced by Encode, so a negative one
            // throws; zero returns an empty list.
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
