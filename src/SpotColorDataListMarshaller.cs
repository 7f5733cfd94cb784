using System.Collections.Generic;
using System.IO;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// Marshaller for List of SpotColorData.
    /// </summary>
    public static class SpotColorDataListMarshaller
    {
        /// <summary>
        /// The size in bytes when decoding from BinaryWriter buffer into a List of SpotColorData.
        /// If all the types involved are primitive types or user-defined types (structures) 
        /// then the value should be accurate. If there are arrays or strings then
        /// the size should be good enough to support the majority of decodings.
        /// </summary>
        /// <param name="value">value</param>
        /// <returns>int</returns>
        public static int SizeOf (List<SpotColorData> value)
        {
            // The 4 bytes are for the count. For example, ten spot colours of 50 bytes each give 4
            // + 500 = 504.
            int size = 4;
            
            foreach (SpotColorData d in value)
            {
                // The total is only as accurate as SpotColorDataMarshaller.SizeOf for each
                // element.
                size += SpotColorDataMarshaller.SizeOf(d);
            }
            return size;
        }

        /// <summary>
        /// Encodes a List of SpotColorData into a BinaryWriter buffer ready to be sent through a ConnectionHandler.
        /// </summary>
        /// <param name="toSend">BinaryWriter</param>
        /// <param name="spotColorDataList">spotColorDataList</param>
        /// <param name="ch">Ixvera.Proglibs.Ipc2.ConnectionHandler</param>
        /// <param name="brokers"><see cref="IInterfaceBrokers">IInterfaceBrokers</see></param>
        public static void Encode(BinaryWriter toSend, List<SpotColorData> spotColorDataList, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            // The count and the loop share this snapshot, so the number written matches the
            // elements encoded. Null input throws here.
            List<SpotColorData> list = new List<SpotColorData>(spotColorDataList);
            int count = list.Count;
            // Decode reads this count before any element. An empty list writes only the prefix.
            toSend.Write(count);
            foreach (SpotColorData v in list)
            {
                SpotColorDataMarshaller.Encode(toSend, v, ch, brokers);
            }

        }

        /// <summary>
        /// Decodes a List of SpotColorData from a BinaryReader buffer and returns a List of SpotColorData.
        /// </summary>
        /// <param name="data">BinaryReader</param>
        /// <param name="ch">Ixvera.Proglibs.Ipc2.ConnectionHandler</param>
        /// <param name="brokers"><see cref="IInterfaceBrokers">IInterfaceBrokers</see></param>
        /// <returns>IList SpotColorData</returns>
        public static List<SpotColorData> Decode(BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            // Reads the prefix written by Encode at this position.
            int length = data.ReadInt32();
            // A negative count throws, and zero returns an empty list.
            List<SpotColorData> anonymous = new List<SpotColorData>(length);
            for(int i = 0; i < length; ++i)
            {
                // Spot colours are decoded in the order they were written.
                anonymous.Add(SpotColorDataMarshaller.Decode(data, ch, brokers));
            }
            return anonymous;

        }


    }
}
