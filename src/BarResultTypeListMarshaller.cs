using System.Collections.Generic;
using System.IO;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// Marshaller for List of BarResultType.
    /// </summary>
    public static class BarResultTypeListMarshaller
    {
        /// <summary>
        /// The size in bytes when decoding from BinaryWriter buffer into a List of BarResultType.
        /// If all the types involved are primitive types or user-defined types (structures) 
        /// then the value should be accurate. If there are arrays or strings then
        /// the size should be good enough to support the majority of decodings.
        /// </summary>
        /// <param name="value">value</param>
        /// <returns>int</returns>
        public static int SizeOf (List<BarResultType> value)
        {
            // The 4 bytes are for the count. For example, four results of 4 bytes each would total
            // 4 + 16 = 20, if each element takes 4 bytes.
            int size = 4;
            
            foreach (BarResultType d in value)
            {
                // Each element adds the size reported by BarResultTypeMarshaller for that value.
                size += BarResultTypeMarshaller.SizeOf(d);
            }
            return size;
        }

        /// <summary>
        /// Encodes a List of BarResultType into a BinaryWriter buffer ready to be sent through a ConnectionHandler.
        /// </summary>
        /// <param name="toSend">BinaryWriter</param>
        /// <param name="barResultTypeList">barResultTypeList</param>
        /// <param name="ch">Ixvera.Proglibs.Ipc2.ConnectionHandler</param>
        /// <param name="brokers"><see cref="IInterfaceBrokers">IInterfaceBrokers</see></param>
        public static void Encode(BinaryWriter toSend, List<BarResultType> barResultTypeList, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            // The count and the loop share this copy, so they cannot disagree. A null list throws
            // before anything is written.
            List<BarResultType> list = new List<BarResultType>(barResultTypeList);
            int count = list.Count;
            // The count is written ahead of the elements. Decode relies on this order.
            toSend.Write(count);
            foreach (BarResultType v in list)
            {
                // Unlike the other element marshallers shown here, this one takes no brokers
                // argument, so brokers goes unused in this method.
                BarResultTypeMarshaller.Encode(toSend, v, ch);
            }

        }

        /// <summary>
        /// Decodes a List of BarResultType from a BinaryReader buffer and returns a List of BarResultType.
        /// </summary>
        /// <param name="data">BinaryReader</param>
        /// <param name="ch">Ixvera.Proglibs.Ipc2.ConnectionHandler</param>
        /// <param name="brokers"><see cref="IInterfaceBrokers">IInterfaceBrokers</see></param>
        /// <returns>IList BarResultType</returns>
        public static List<BarResultType> Decode(BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            // Reads the count that Encode wrote first.
            int length = data.ReadInt32();
            // A negative count throws, and zero gives an empty list.
            List<BarResultType> anonymous = new List<BarResultType>(length);
            for(int i = 0; i < length; ++i)
            {
                // Brokers is not passed to the element decoder, mirroring Encode.
                anonymous.Add(BarResultTypeMarshaller.Decode(data, ch));
            }
            return anonymous;

        }


    }
}
