/*
 * Writes a list of ColorMappingRemoveResult values as a four-byte count followed by each result,
 * encoded in order by ColorMappingRemoveResultMarshaller with the connection handler and brokers.
 * Decode reads that count and then the same number of results into a new list. SizeOf must match
 * Encode byte for byte, so any change to the layout has to be made in all three methods.
 */
using System.Collections.Generic;
using System.IO;

using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori {
    /// <summary>
    /// Marshaller for a list of ColorMappingRemoveResults 
    /// </summary>
    public static class ColorMappingRemoveResultListMarshaller {
        /// <summary>
        /// <see cref="Marshaller.SizeOf(object)"/>
        /// </summary>
        public static int SizeOf(List<ColorMappingRemoveResult> value) {
            // The count prefix accounts for the first 4 bytes; an empty list therefore measures 4.
            int result = 4;
            foreach (ColorMappingRemoveResult element in value) {
                result += ColorMappingRemoveResultMarshaller.SizeOf(element);
            }
            return result;
        }

        /// <summary>
        /// <see cref="Marshaller.Encode"/>
        /// </summary>
        public static void Encode(BinaryWriter toSend, List<ColorMappingRemoveResult> colorMappingRemoveResultList, ConnectionHandler ch, IInterfaceBrokers brokers) {
            // Encoding from a copy keeps the written count equal to the number of results that
            // follow.
            List<ColorMappingRemoveResult> tmpList = new List<ColorMappingRemoveResult>(colorMappingRemoveResultList);
            int tmpCount = tmpList.Count;

            toSend.Write(tmpCount);
            foreach (ColorMappingRemoveResult a in tmpList) {
                ColorMappingRemoveResultMarshaller.Encode(toSend, a, ch, brokers);
            }
        }

        /// <summary>
        /// <see cref="Marshaller.Decode"/>
        /// </summary>
        public static List<ColorMappingRemoveResult> Decode(BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers) {
            int tmpCount = data.ReadInt32();
            // Encode only writes a non-negative count, so a negative value throws instead of
            // producing a list.
            if (tmpCount < 0) {
                throw new InvalidDataException("Negative element count: " + tmpCount);
            }
            List<ColorMappingRemoveResult> tmpList = new List<ColorMappingRemoveResult>();

            for (int i = 0; i < tmpCount; i++) {
                // Results are appended in stream order, matching their order in the encoded list.
                tmpList.Add(ColorMappingRemoveResultMarshaller.Decode(data, ch, brokers));
            }

            return tmpList;
        }
    }
}
