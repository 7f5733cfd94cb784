using System.Collections.Generic;
using System.IO;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// Marshaller for List of CmSetNameMapping.
    /// </summary>
    public static class CmSetNameMappingListMarshaller
    {
        /// <summary>
        /// The size in bytes when decoding from BinaryWriter buffer into a List of CmSetNameMapping.
        /// If all the types involved are primitive types or user-defined types (structures) 
        /// then the value should be accurate. If there are arrays or strings then
        /// the size should be good enough to support the majority of decodings.
        /// </summary>
        /// <param name="value">value</param>
        /// <returns>int</returns>
        public static int SizeOf (List<CmSetNameMapping> value)
        {
            // The 4 bytes are for the count. For example, two mappings of 30 bytes each give 4 +
            // 60 = 64.
            int size = 4;
            
            foreach (CmSetNameMapping d in value)
            {
                // The result relies on CmSetNameMappingMarshaller.SizeOf, and name content makes
                // it an estimate rather than an exact figure.
                size += CmSetNameMappingMarshaller.SizeOf(d);
            }
            return size;
        }

        /// <summary>
        /// Encodes a List of CmSetNameMapping into a BinaryWriter buffer ready to be sent through a ConnectionHandler.
        /// </summary>
        /// <param name="toSend">BinaryWriter</param>
        /// <param name="cmSetNameMappingList">cmSetNameMappingList</param>
        /// <param name="ch">Ixvera.Proglibs.Ipc2.ConnectionHandler</param>
        /// <param name="brokers"><see cref="IInterfaceBrokers">IInterfaceBrokers</see></param>
        public static void Encode(BinaryWriter toSend, List<CmSetNameMapping> cmSetNameMappingList, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            // The count comes from this copy, so it matches the number of elements written. Null
            // input throws before writing.
            List<CmSetNameMapping> list = new List<CmSetNameMapping>(cmSetNameMappingList);
            int count = list.Count;
            // Written before the elements because Decode reads it first. An empty list produces
            // just this prefix.
            toSend.Write(count);
            foreach (CmSetNameMapping v in list)
            {
                CmSetNameMappingMarshaller.Encode(toSend, v, ch, brokers);
            }

        }

        /// <summary>
        /// Decodes a List of CmSetNameMapping from a BinaryReader buffer and returns a List of CmSetNameMapping.
        /// </summary>
        /// <param name="data">BinaryReader</param>
        /// <param name="ch">Ixvera.Proglibs.Ipc2.ConnectionHandler</param>
        /// <param name="brokers"><see cref="IInterfaceBrokers">IInterfaceBrokers</see></param>
        /// <returns>IList CmSetNameMapping</returns>
        public static List<CmSetNameMapping> Decode(BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            // Must read the count written by Encode, at the same stream position.
            int length = data.ReadInt32();
            // A negative count throws. Zero gives an empty list.
            List<CmSetNameMapping> anonymous = new List<CmSetNameMapping>(length);
            for(int i = 0; i < length; ++i)
            {
                // Mappings are decoded in the order they were encoded.
                anonymous.Add(CmSetNameMappingMarshaller.Decode(data, ch, brokers));
            }
            return anonymous;

        }


    }
}
