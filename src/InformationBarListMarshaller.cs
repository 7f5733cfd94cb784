using System.Collections.Generic;
using System.IO;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// Marshaller for List of InformationBar.
    /// </summary>
    public static class InformationBarListMarshaller
    {
        /// <summary>
        /// The size in bytes when decoding from BinaryWriter buffer into a List of InformationBar.
        /// If all the types involved are primitive types or user-defined types (structures) 
        /// then the value should be accurate. If there are arrays or strings then
        /// the size should be good enough to support the majority of decodings.
        /// </summary>
        /// <param name="value">value</param>
        /// <returns>int</returns>
        public static int SizeOf (List<InformationBar> value)
        {
            // Begins with 4 for the count prefix. For example, five bars of 16 bytes give 4 + 80 =
            // 84.
            int size = 4;
            
            foreach (InformationBar d in value)
            {
                // The result is exact only when InformationBarMarshaller.SizeOf is exact for every
                // element.
                size += InformationBarMarshaller.SizeOf(d);
            }
            return size;
        }

        /// <summary>
        /// Encodes a List of InformationBar into a BinaryWriter buffer ready to be sent through a ConnectionHandler.
        /// </summary>
        /// <param name="toSend">BinaryWriter</param>
        /// <param name="informationBarList">informationBarList</param>
        /// <param name="ch">Ixvera.Proglibs.Ipc2.ConnectionHandler</param>
        /// <param name="brokers"><see cref="IInterfaceBrokers">IInterfaceBrokers</see></param>
        public static void Encode(BinaryWriter toSend, List<InformationBar> informationBarList, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            // The count is taken from this copy, which keeps it equal to the number of elements
            // written. A null argument throws here.
            List<InformationBar> list = new List<InformationBar>(informationBarList);
            int count = list.Count;
            // The Int32 count precedes the elements so that Decode knows how many to read. An
            // empty list writes just 4 bytes.
            toSend.Write(count);
            foreach (InformationBar v in list)
            {
                InformationBarMarshaller.Encode(toSend, v, ch, brokers);
            }

        }

        /// <summary>
        /// Decodes a List of InformationBar from a BinaryReader buffer and returns a List of InformationBar.
        /// </summary>
        /// <param name="data">BinaryReader</param>
        /// <param name="ch">Ixvera.Proglibs.Ipc2.ConnectionHandler</param>
        /// <param name="brokers"><see cref="IInterfaceBrokers">IInterfaceBrokers</see></param>
        /// <returns>IList InformationBar</returns>
        public static List<InformationBar> Decode(BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            // Must read the prefix written by Encode. Reading from any other position
            // misinterprets the stream that follows.
            int length = data.ReadInt32();
            // A negative count throws in the List constructor. Zero returns an empty list.
            List<InformationBar> anonymous = new List<InformationBar>(length);
            for(int i = 0; i < length; ++i)
            {
                anonymous.Add(InformationBarMarshaller.Decode(data, ch, brokers));
            }
            return anonymous;

        }


    }
}
