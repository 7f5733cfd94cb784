/*
 * Serializes a list of ColorMapping values as an Int32 count followed by each mapping as
 * ColorMappingMarshaller writes it, passing along the connection handler and brokers. Decode
 * reverses this by reading the count first and then exactly that many mappings, so element order
 * survives the round trip.
 */
using System.Collections.Generic;
using System.IO;

using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori {
    /// <summary>
    /// Marshaller for a list of IColorMappings
    /// </summary>
    public static class ColorMappingListMarshaller {
        /// <summary>
        /// <see cref="Marshaller.SizeOf(object)"/>
        /// </summary>
        public static int SizeOf(List<ColorMapping> value) {
            // 4 bytes for the count prefix, plus the encoded size of each mapping.
            int result = 4;
            foreach (ColorMapping element in value) {
                result += ColorMappingMarshaller.SizeOf(element);
            }
            return result;
        }

        /// <summary>
        /// <see cref="Marshaller.Encode"/>
        /// </summary>
        public static void Encode(BinaryWriter toSend, List<ColorMapping> colorMappingList, ConnectionHandler ch, IInterfaceBrokers brokers) {
            // The copy makes the count written and the mappings encoded come from the same
            // elements.
            List<ColorMapping> tmpList = new List<ColorMapping>(colorMappingList);
            int tmpCount = tmpList.Count;

            toSend.Write(tmpCount);
            foreach (ColorMapping a in tmpList) {
                ColorMappingMarshaller.Encode(toSend, a, ch, brokers);
            }
        }

        /// <summary>
        /// <see cref="Marshaller.Decode"/>
        /// </summary>
        public static List<ColorMapping> Decode(BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers) {
            int tmpCount = data.ReadInt32();
            // Negative counts are rejected; zero returns an empty list.
            if (tmpCount < 0) {
                throw new InvalidDataException("Negative element count: " + tmpCount);
            }
            List<ColorMapping> tmpList = new List<ColorMapping>();

            for (int i = 0; i < tmpCount; i++) {
                // Each mapping is decoded in turn and appended, keeping the written order.
                tmpList.Add(ColorMappingMarshaller.Decode(data, ch, brokers));
            }

            return tmpList;
        }
    }
}
