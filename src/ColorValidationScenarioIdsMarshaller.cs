using System.Collections.Generic;
using System.IO;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// Marshaller for List of int.
    /// </summary>
    public static class ColorValidationScenarioIdsMarshaller
    {
        /// <summary>
        /// The size in bytes when decoding from BinaryWriter buffer into a List of int.
        /// If all the types involved are primitive types or user-defined types (structures) 
        /// then the value should be accurate. If there are arrays or strings then
        /// the size should be good enough to support the majority of decodings.
        /// </summary>
        /// <param name="value">value</param>
        /// <returns>int</returns>
        public static int SizeOf (List<int> value)
        {
            // Starts at 4 for the count. If IntMarshaller.SizeOf reports 4 per id, three ids give
            // 4 + 12 = 16.
            int size = 4;
            
            foreach (int d in value)
            {
                // The size of each id comes from IntMarshaller.SizeOf.
                size += IntMarshaller.SizeOf(d);
            }
            return size;
        }

        /// <summary>
        /// Encodes a List of int into a BinaryWriter buffer ready to be sent through a ConnectionHandler.
        /// </summary>
        /// <param name="toSend">BinaryWriter</param>
        /// <param name="colorValidationScenarioIds">colorValidationScenarioIds</param>
        /// <param name="ch">Ixvera.Proglibs.Ipc2.ConnectionHandler</param>
        /// <param name="brokers"><see cref="IInterfaceBrokers">IInterfaceBrokers</see></param>
        public static void Encode(BinaryWriter toSend, List<int> colorValidationScenarioIds, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            // Copying first keeps the count written equal to the number of ids encoded. A null
            // list throws here.
            List<int> list = new List<int>(colorValidationScenarioIds);
            int count = list.Count;
            // The count precedes the ids, and an empty list writes only this prefix.
            toSend.Write(count);
            foreach (int v in list)
            {
                // IntMarshaller takes no brokers argument, so that parameter goes unused in this
                // method.
                IntMarshaller.Encode(toSend, v, ch);
            }

        }

        /// <summary>
        /// Decodes a List of int from a BinaryReader buffer and returns a List of int.
        /// </summary>
        /// <param name="data">BinaryReader</param>
        /// <param name="ch">Ixvera.Proglibs.Ipc2.ConnectionHandler</param>
        /// <param name="brokers"><see cref="IInterfaceBrokers">IInterfaceBrokers</see></param>
        /// <returns>IList int</returns>
        public static List<int> Decode(BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            // Reads the count prefix written by Encode.
            int length = data.ReadInt32();
            // A negative count throws, and zero returns an empty list.
            List<int> anonymous = new List<int>(length);
            for(int i = 0; i < length; ++i)
            {
                anonymous.Add(IntMarshaller.Decode(data, ch));
            }
            return anonymous;

        }


    }
}
