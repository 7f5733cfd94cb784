/*
 * Sends a list of ColorMappingGroup values as a four-byte element count followed by each group,
 * encoded in list order by ColorMappingGroupMarshaller with the connection handler and brokers
 * passed through. Decode reads the count and then that many groups, so SizeOf, Encode and Decode
 * all share one layout.
 */
using System.Collections.Generic;
using System.IO;

using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori {
    /// <summary>
    /// Marshaller for a list of ColorMappingGroup
    /// </summary>
    public static class ColorMappingGroupListMarshaller {
        /// <summary>
        /// <see cref="Marshaller.SizeOf(object)"/>
        /// </summary>
        public static int SizeOf(List<ColorMappingGroup> value) {
            // Begins at 4 for the count; each group adds what its own marshaller reports.
            int result = 4;
            foreach (ColorMappingGroup element in value) {
                result += ColorMappingGroupMarshaller.SizeOf(element);
            }
            return result;
        }

        /// <summary>
        /// <see cref="Marshaller.Encode"/>
        /// </summary>
        public static void Encode(BinaryWriter toSend, List<ColorMappingGroup> colorMappingGroupList, ConnectionHandler ch, IInterfaceBrokers brokers) {
            // Encodes from a copy so the count and the written elements match.
            List<ColorMappingGroup> tmpList = new List<ColorMappingGroup>(colorMappingGroupList);
            int tmpCount = tmpList.Count;

            toSend.Write(tmpCount);
            foreach (ColorMappingGroup a in tmpList) {
                ColorMappingGroupMarshaller.Encode(toSend, a, ch, brokers);
            }
        }

        /// <summary>
        /// <see cref="Marshaller.Decode"/>
        /// </summary>
        public static List<ColorMappingGroup> Decode(BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers) {
            int tmpCount = data.ReadInt32();
            // A negative count throws because Encode only ever writes List.Count, which cannot be
            // negative.
            if (tmpCount < 0) {
                throw new InvalidDataException("Negative element count: " + tmpCount);
            }
            List<ColorMappingGroup> tmpList = new List<ColorMappingGroup>();

            for (int i = 0; i < tmpCount; i++) {
                // Groups are rebuilt one by one in the same order they were written.
                tmpList.Add(ColorMappingGroupMarshaller.Decode(data, ch, brokers));
            }

            return tmpList;
        }
    }
}
