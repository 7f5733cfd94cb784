/*
 * Writes a list of CMYKContext values as a four-byte count followed by each element in list order,
 * and reads that layout back into a new list. Each element is handled by CMYKContextMarshaller,
 * which also receives the connection handler and brokers passed in here.
 */
using System.Collections.Generic;
using System.IO;

using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori {
    /// <summary>
    /// Marshaller for a list of CMYK context
    /// </summary>
    public static class CMYKContextListMarshaller {
        /// <summary>
        /// <see cref="Marshaller.SizeOf(object)"/>
        /// </summary>
        public static int SizeOf(List<CMYKContext> value) {
            // The count prefix takes 4 bytes; an empty list adds nothing more.
            int result = 4;
            foreach (CMYKContext element in value) {
                result += CMYKContextMarshaller.SizeOf(element);
            }
            return result;
        }

        /// <summary>
        /// <see cref="Marshaller.Encode"/>
        /// </summary>
        public static void Encode(BinaryWriter toSend, List<CMYKContext> cMYKContextList, ConnectionHandler ch, IInterfaceBrokers brokers) {
            // Encoding from a copy means the count and the loop both use the same set of elements.
            List<CMYKContext> tmpList = new List<CMYKContext>(cMYKContextList);
            int tmpCount = tmpList.Count;

            toSend.Write(tmpCount);
            foreach (CMYKContext a in tmpList) {
                CMYKContextMarshaller.Encode(toSend, a, ch, brokers);
            }
        }

        /// <summary>
        /// <see cref="Marshaller.Decode"/>
        /// </summary>
        public static List<CMYKContext> Decode(BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers) {
            int tmpCount = data.ReadInt32();
            // Rejects a negative count; zero is valid and leaves the returned list empty.
            if (tmpCount < 0) {
                throw new InvalidDataException("Negative element count: " + tmpCount);
            }
            List<CMYKContext> tmpList = new List<CMYKContext>();

            for (int i = 0; i < tmpCount; i++) {
                // Elements are appended in stream order, so the decoded list keeps the order
                // Encode wrote.
                tmpList.Add(CMYKContextMarshaller.Decode(data, ch, brokers));
            }

            return tmpList;
        }
    }
}
