/*
 * Serializes a list of int lists as an outer four-byte count followed by each inner list as
 * DeviceColorMarshaller writes it, so every inner list carries its own count prefix. For example,
 * two empty inner lists take 4 + 4 + 4 = 12 bytes. Decode reads the outer count and then rebuilds
 * each inner list in order.
 */
using System.Collections.Generic;
using System.IO;

using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori {
    /// <summary>
    /// Marshaller for a list of DeviceColor
    /// </summary>
    public static class DeviceColorListMarshaller {
        /// <summary>
        /// <see cref="Marshaller.SizeOf(object)"/>
        /// </summary>
        public static int SizeOf(List<List<int>> value) {
            // The outer count takes 4 bytes; each inner list adds its own 4-byte prefix plus its
            // elements.
            int result = 4;
            foreach (List<int> element in value) {
                result += DeviceColorMarshaller.SizeOf(element);
            }
            return result;
        }

        /// <summary>
        /// <see cref="Marshaller.Encode"/>
        /// </summary>
        public static void Encode(BinaryWriter toSend, List<List<int>> deviceColorList, ConnectionHandler ch, IInterfaceBrokers brokers) {
            // Only the outer list is copied here; the inner lists are passed on as they are.
            List<List<int>> tmpList = new List<List<int>>(deviceColorList);
            int tmpCount = tmpList.Count;

            toSend.Write(tmpCount);
            foreach (List<int> a in tmpList) {
                DeviceColorMarshaller.Encode(toSend, a, ch, brokers);
            }
        }

        /// <summary>
        /// <see cref="Marshaller.Decode"/>
        /// </summary>
        public static List<List<int>> Decode(BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers) {
            int tmpCount = data.ReadInt32();
            // A negative outer count throws; zero returns an empty outer list.
            if (tmpCount < 0) {
                throw new InvalidDataException("Negative element count: " + tmpCount);
            }
            List<List<int>> tmpList = new List<List<int>>();

            for (int i = 0; i < tmpCount; i++) {
                tmpList.Add(DeviceColorMarshaller.Decode(data, ch, brokers));
            }

            return tmpList;
        }
    }
}
