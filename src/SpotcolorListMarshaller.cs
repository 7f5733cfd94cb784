/*
 * Converts a list of ISpotcolor values to and from a four-byte element count followed by each spot
 * color as SpotcolorMarshaller encodes it with the connection handler and brokers. Decode reads
 * the count before any element and then exactly that many spot colors, keeping their order.
 */
using System.Collections.Generic;
using System.IO;

using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori {
    /// <summary>
    /// Marshaller for a list of spotcolors
    /// </summary>
    public static class SpotcolorListMarshaller {
        /// <summary>
        /// <see cref="Marshaller.SizeOf(object)"/>
        /// </summary>
        public static int SizeOf(List<ISpotcolor> value) {
            // The 4 accounts for the Int32 count, so an empty list sizes to 4.
            int result = 4;
            foreach (ISpotcolor element in value) {
                result += SpotcolorMarshaller.SizeOf(element);
            }
            return result;
        }

        /// <summary>
        /// <see cref="Marshaller.Encode"/>
        /// </summary>
        public static void Encode(BinaryWriter toSend, List<ISpotcolor> spotcolorList, ConnectionHandler ch, IInterfaceBrokers brokers) {
            // The copy keeps the written count equal to the number of spot colors encoded.
            List<ISpotcolor> tmpList = new List<ISpotcolor>(spotcolorList);
            int tmpCount = tmpList.Count;

            toSend.Write(tmpCount);
            foreach (ISpotcolor a in tmpList) {
                SpotcolorMarshaller.Encode(toSend, a, ch, brokers);
            }
        }

        /// <summary>
        /// <see cref="Marshaller.Decode"/>
        /// </summary>
        public static List<ISpotcolor> Decode(BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers) {
            int tmpCount = data.ReadInt32();
            // A negative count throws; zero returns an empty list.
            if (tmpCount < 0) {
                throw new InvalidDataException("Negative element count: " + tmpCount);
            }
            List<ISpotcolor> tmpList = new List<ISpotcolor>();

            for (int i = 0; i < tmpCount; i++) {
                // Spot colors are appended in the order they were written.
                tmpList.Add(SpotcolorMarshaller.Decode(data, ch, brokers));
            }

            return tmpList;
        }
    }
}
