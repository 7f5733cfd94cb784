/*
 * Converts a list of ints to and from a length-prefixed binary form: a four-byte element count,
 * then each element as IntMarshaller writes it. SizeOf predicts how many bytes Encode writes, and
 * Decode reads the same layout back, so all three have to change together.
 */
using System.Collections.Generic;
using System.IO;

using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori {
    /// <summary>
    /// Marshaller for list of Integers
    /// </summary>
    public static class BarIdListMarshaller {
        /// <summary>
        /// <see cref="Marshaller.SizeOf(object)"/>
        /// </summary>
        public static int SizeOf(List<int> value) {
            // Starts at 4 for the Int32 count prefix, so an empty list measures exactly 4 bytes.
            int result = 4;
            foreach (int element in value) {
                result += IntMarshaller.SizeOf(element);
            }
            return result;
        }

        /// <summary>
        /// <see cref="Marshaller.Encode"/>
        /// </summary>
        public static void Encode(BinaryWriter toSend, List<int> barIdList, ConnectionHandler ch, IInterfaceBrokers brokers) {
            // Works on a copy so the count written and the elements looped over come from one
            // snapshot.
            List<int> tmpList = new List<int>(barIdList);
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
            // Encode never writes a negative count, so a negative value means the stream is not in
            // this layout; zero gives an empty list.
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
