using System.Collections.Generic;
using System.IO;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// Marshaller for List of InformationBarField.
    /// </summary>
    public static class InformationBarFieldListMarshaller
    {
        /// <summary>
        /// The size in bytes when decoding from BinaryWriter buffer into a List of InformationBarField.
        /// If all the types involved are primitive types or user-defined types (structures) 
        /// then the value should be accurate. If there are arrays or strings then
        /// the size should be good enough to support the majority of decodings.
        /// </summary>
        /// <param name="value">value</param>
        /// <returns>int</returns>
        public static int SizeOf (List<InformationBarField> value)
        {
            // The 4 bytes are the Int32 count prefix. For example, two fields of 12 bytes each
            // give 4 + 24 = 28.
            int size = 4;
            
            foreach (InformationBarField d in value)
            {
                // The total depends on InformationBarFieldMarshaller.SizeOf, so variable-length
                // content inside a field makes this figure an estimate.
                size += InformationBarFieldMarshaller.SizeOf(d);
            }
            return size;
        }

        /// <summary>
        /// Encodes a List of InformationBarField into a BinaryWriter buffer ready to be sent through a ConnectionHandler.
        /// </summary>
        /// <param name="toSend">BinaryWriter</param>
        /// <param name="informationBarFieldList">informationBarFieldList</param>
        /// <param name="ch">Ixvera.Proglibs.Ipc2.ConnectionHandler</param>
        /// <param name="brokers"><see cref="IInterfaceBrokers">IInterfaceBrokers</see></param>
        public static void Encode(BinaryWriter toSend, List<InformationBarField> informationBarFieldList, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            // Encoding works from a snapshot, so the count written and the elements that follow
            // agree. Passing null throws before the stream is touched.
            List<InformationBarField> list = new List<InformationBarField>(informationBarFieldList);
            int count = list.Count;
            // Decode expects this Int32 ahead of the elements. Writing them in any other order
            // would break every read after it.
            toSend.Write(count);
            foreach (InformationBarField v in list)
            {
                InformationBarFieldMarshaller.Encode(toSend, v, ch, brokers);
            }

        }

        /// <summary>
        /// Decodes a List of InformationBarField from a BinaryReader buffer and returns a List of InformationBarField.
        /// </summary>
        /// <param name="data">BinaryReader</param>
        /// <param name="ch">Ixvera.Proglibs.Ipc2.ConnectionHandler</param>
        /// <param name="brokers"><see cref="IInterfaceBrokers">IInterfaceBrokers</see></param>
        /// <returns>IList InformationBarField</returns>
        public static List<InformationBarField> Decode(BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            // The prefix must be read first. Decode consumes elements in the same order Encode
            // wrote them.
            int length = data.ReadInt32();
            // The capacity is the decoded count. A negative value throws, and zero yields an empty
            // list.
            List<InformationBarField> anonymous = new List<InformationBarField>(length);
            for(int i = 0; i < length; ++i)
            {
                // Each element is decoded in turn, so a failure partway through leaves the reader
                // in the middle of the list.
                anonymous.Add(InformationBarFieldMarshaller.Decode(data, ch, brokers));
            }
            return anonymous;

        }


    }
}
