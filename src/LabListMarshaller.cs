/*
 * Writes a list of Lab values as a four-byte count followed by each value in order, as
 * LabMarshaller encodes it with the connection handler and brokers. Decode reads the count, then
 * that many Lab values, and returns them in their written order.
 */
using System.Collections.Generic;
using System.IO;

using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori {
    /// <summary>
    /// Marshaller for a list of Lab structs
    /// </summary>
    public static class LabListMarshaller {
        /// <summary>
        /// <see cref="Marshaller.SizeOf(object)"/>
        /// </summary>
        public static int SizeOf(List<Lab> value) {
            // Begins with 4 bytes for the count prefix.
            int result = 4;
            foreach (Lab element in value) {
                result += LabMarshaller.SizeOf(element);
            }
            return result;
        }

        /// <summary>
        /// <see cref="Marshaller.Encode"/>
        /// </summary>
        public static void Encode(BinaryWriter toSend, List<Lab> labList, ConnectionHandler ch, IInterfaceBrokers brokers) {
            // The copy means the count and the encoded values come from one snapshot of the list.
            List<Lab> tmpList = new List<Lab>(labList);
            int tmpCount = tmpList.Count;

            toSend.Write(tmpCount);
            foreach (Lab a in tmpList) {
                LabMarshaller.Encode(toSend, a, ch, brokers);
            }
        }

        /// <summary>
        /// <see cref="Marshaller.Decode"/>
        /// </summary>
        public static List<Lab> Decode(BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers) {
            int tmpCount = data.ReadInt32();
            // A negative count throws; zero gives an empty list without further reads.
            if (tmpCount < 0) {
                throw new InvalidDataException("Negative element count: " + tmpCount);
            }
            List<Lab> tmpList = new List<Lab>();

            for (int i = 0; i < tmpCount; i++) {
                // Values are appended in the order they appear in the stream.
                tmpList.Add(LabMarshaller.Decode(data, ch, brokers));
            }

            return tmpList;
        }
    }
}
