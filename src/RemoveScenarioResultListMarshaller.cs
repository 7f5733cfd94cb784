using System.Collections.Generic;
using System.IO;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// Marshaller for List of RemoveScenarioResult.
    /// </summary>
    public static class RemoveScenarioResultListMarshaller
    {
        /// <summary>
        /// The size in bytes when decoding from BinaryWriter buffer into a List of RemoveScenarioResult.
        /// If all the types involved are primitive types or user-defined types (structures) 
        /// then the value should be accurate. If there are arrays or strings then
        /// the size should be good enough to support the majority of decodings.
        /// </summary>
        /// <param name="value">value</param>
        /// <returns>int</returns>
        public static int SizeOf (List<RemoveScenarioResult> value)
        {
            // Starts at 4 for the Int32 count. For example, three results of 8 bytes each give 4 +
            // 24 = 28.
            int size = 4;
            
            foreach (RemoveScenarioResult d in value)
            {
                // Each result adds the size reported by RemoveScenarioResultMarshaller.SizeOf, so
                // the total is exact only if every such figure is.
                size += RemoveScenarioResultMarshaller.SizeOf(d);
            }
            return size;
        }

        /// <summary>
        /// Encodes a List of RemoveScenarioResult into a BinaryWriter buffer ready to be sent through a ConnectionHandler.
        /// </summary>
        /// <param name="toSend">BinaryWriter</param>
        /// <param name="removeScenarioResultList">removeScenarioResultList</param>
        /// <param name="ch">Ixvera.Proglibs.Ipc2.ConnectionHandler</param>
        /// <param name="brokers"><see cref="IInterfaceBrokers">IInterfaceBrokers</see></param>
        public static void Encode(BinaryWriter toSend, List<RemoveScenarioResult> removeScenarioResultList, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            // Encoding from a copy keeps the written count consistent with the elements that
            // follow. A null list throws before the stream is changed.
            List<RemoveScenarioResult> list = new List<RemoveScenarioResult>(removeScenarioResultList);
            int count = list.Count;
            // The count precedes the elements, so Decode knows how many to read. An empty list
            // writes 4 bytes.
            toSend.Write(count);
            foreach (RemoveScenarioResult v in list)
            {
                RemoveScenarioResultMarshaller.Encode(toSend, v, ch, brokers);
            }

        }

        /// <summary>
        /// Decodes a List of RemoveScenarioResult from a BinaryReader buffer and returns a List of RemoveScenarioResult.
        /// </summary>
        /// <param name="data">BinaryReader</param>
        /// <param name="ch">Ixvera.Proglibs.Ipc2.ConnectionHandler</param>
        /// <param name="brokers"><see cref="IInterfaceBrokers">IInterfaceBrokers</see></param>
        /// <returns>IList RemoveScenarioResult</returns>
        public static List<RemoveScenarioResult> Decode(BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            // Reads the count prefix. It must line up with what Encode wrote.
            int length = data.ReadInt32();
            // A negative count makes the List constructor throw, and zero yields an empty list.
            List<RemoveScenarioResult> anonymous = new List<RemoveScenarioResult>(length);
            for(int i = 0; i < length; ++i)
            {
                // Elements are read in sequence, and a failure midway leaves the reader inside the
                // list.
                anonymous.Add(RemoveScenarioResultMarshaller.Decode(data, ch, brokers));
            }
            return anonymous;

        }


    }
}
