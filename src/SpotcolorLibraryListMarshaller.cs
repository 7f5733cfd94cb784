/*
 * Serializes a list of ISpotcolorLibrary values as a four-byte count followed by each library,
 * encoded in order by SpotcolorLibraryMarshaller with the connection handler and brokers passed
 * through. Decode reads the count, then that many libraries, returning them in written order.
 * SizeOf must equal the bytes Encode produces.
 */
using System.Collections.Generic;
using System.IO;

using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori {
    /// <summary>
    /// Marshaller for a list of ISpotcolorLibrary
    /// </summary>
    public static class SpotcolorLibraryListMarshaller {
        /// <summary>
        /// <see cref="Marshaller.SizeOf(object)"/>
        /// </summary>
        public static int SizeOf(List<ISpotcolorLibrary> value) {
            // 4 bytes for the count, plus each library's size from its marshaller.
            int result = 4;
            foreach (ISpotcolorLibrary element in value) {
                result += SpotcolorLibraryMarshaller.SizeOf(element);
            }
            return result;
        }

        /// <summary>
        /// <see cref="Marshaller.Encode"/>
        /// </summary>
        public static void Encode(BinaryWriter toSend, List<ISpotcolorLibrary> spotcolorLibraryList, ConnectionHandler ch, IInterfaceBrokers brokers) {
            // Encoding from a copy keeps the count and the encoded libraries from the same
            // snapshot.
            List<ISpotcolorLibrary> tmpList = new List<ISpotcolorLibrary>(spotcolorLibraryList);
            int tmpCount = tmpList.Count;

            toSend.Write(tmpCount);
            foreach (ISpotcolorLibrary a in tmpList) {
                SpotcolorLibraryMarshaller.Encode(toSend, a, ch, brokers);
            }
        }

        /// <summary>
        /// <see cref="Marshaller.Decode"/>
        /// </summary>
        public static List<ISpotcolorLibrary> Decode(BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers) {
            int tmpCount = data.ReadInt32();
            // A negative count throws because Encode only writes List.Count; zero yields an empty
            // list.
            if (tmpCount < 0) {
                throw new InvalidDataException("Negative element count: " + tmpCount);
            }
            List<ISpotcolorLibrary> tmpList = new List<ISpotcolorLibrary>();

            for (int i = 0; i < tmpCount; i++) {
                // Libraries are decoded and appended in stream order.
                tmpList.Add(SpotcolorLibraryMarshaller.Decode(data, ch, brokers));
            }

            return tmpList;
        }
    }
}
