/*
 * Writes a list of SpotcolorsRemoveResult values as a four-byte count followed by each result in
 * list order, and reads that layout back. Unlike most of the other list marshallers, its element
 * marshaller is called with only the writer or reader, the value and the connection handler.
 * SizeOf must stay equal to the byte count Encode writes.
 */
using System.Collections.Generic;
using System.IO;

using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori {
    /// <summary>
    /// Marshaller for a list of SpotcolorsRemoveResult
    /// </summary>
    public static class SpotcolorsRemoveResultListMarshaller {
        /// <summary>
        /// <see cref="Marshaller.SizeOf(object)"/>
        /// </summary>
        public static int SizeOf(List<SpotcolorsRemoveResult> value) {
            // Starts at 4 for the count prefix; each result adds its own encoded size.
            int result = 4;
            foreach (SpotcolorsRemoveResult element in value) {
                result += SpotcolorsRemoveResultMarshaller.SizeOf(element);
            }
            return result;
        }

        /// <summary>
        /// <see cref="Marshaller.Encode"/>
        /// </summary>
        public static void Encode(BinaryWriter toSend, List<SpotcolorsRemoveResult> spotcolorsRemoveResultList, ConnectionHandler ch, IInterfaceBrokers brokers) {
            // The copy ties the written count to exactly the results encoded below.
            List<SpotcolorsRemoveResult> tmpList = new List<SpotcolorsRemoveResult>(spotcolorsRemoveResultList);
            int tmpCount = tmpList.Count;

            toSend.Write(tmpCount);
            foreach (SpotcolorsRemoveResult a in tmpList) {
                // Results go out in list order, which is the order Decode rebuilds them in.
                SpotcolorsRemoveResultMarshaller.Encode(toSend, a, ch);
            }
        }

        /// <summary>
        /// <see cref="Marshaller.Decode"/>
        /// </summary>
        public static List<SpotcolorsRemoveResult> Decode(BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers) {
            int tmpCount = data.ReadInt32();
            // Encode never writes a negative count, so a negative value throws; zero yields an
            // empty list.
            if (tmpCount < 0) {
                throw new InvalidDataException("Negative element count: " + tmpCount);
            }
            List<SpotcolorsRemoveResult> tmpList = new List<SpotcolorsRemoveResult>();

            for (int i = 0; i < tmpCount; i++) {
                // Each result is decoded with the connection handler alone and appended in stream
                // order.
                tmpList.Add(SpotcolorsRemoveResultMarshaller.Decode(data, ch));
            }

            return tmpList;
        }
    }
}
