using System.Collections.Generic;
using System.IO;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// Marshaller for List of TrappingPresetInfo.
    /// </summary>
    public static class TrappingPresetInfoListMarshaller
    {
        /// <summary>
        /// The size in bytes when decoding from BinaryWriter buffer into a List of TrappingPresetInfo.
        /// If all the types involved are primitive types or user-defined types (structures) 
        /// then the value should be accurate. If there are arrays or strings then
        /// the size should be good enough to support the majority of decodings.
        /// </summary>
        /// <param name="value">value</param>
        /// <returns>int</returns>
        public static int SizeOf (List<TrappingPresetInfo> value)
        {
            // Starts with 4 bytes for the count. For example, two presets of 24 bytes each give 4
            // + 48 = 52.
            int size = 4;
            
            foreach (TrappingPresetInfo d in value)
            {
                // Each preset adds TrappingPresetInfoMarshaller.SizeOf, so the sum is an estimate
                // when presets hold variable-length data.
                size += TrappingPresetInfoMarshaller.SizeOf(d);
            }
            return size;
        }

        /// <summary>
        /// Encodes a List of TrappingPresetInfo into a BinaryWriter buffer ready to be sent through a ConnectionHandler.
        /// </summary>
        /// <param name="toSend">BinaryWriter</param>
        /// <param name="trappingPresetInfoList">trappingPresetInfoList</param>
        /// <param name="ch">Ixvera.Proglibs.Ipc2.ConnectionHandler</param>
        /// <param name="brokers"><see cref="IInterfaceBrokers">IInterfaceBrokers</see></param>
        public static void Encode(BinaryWriter toSend, List<TrappingPresetInfo> trappingPresetInfoList, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            // A copy is encoded so that the count written equals the number of presets that
            // follow. A null argument throws before any write.
            List<TrappingPresetInfo> list = new List<TrappingPresetInfo>(trappingPresetInfoList);
            int count = list.Count;
            // The count precedes the presets because Decode needs it first. An empty list writes
            // only these 4 bytes.
            toSend.Write(count);
            foreach (TrappingPresetInfo v in list)
            {
                TrappingPresetInfoMarshaller.Encode(toSend, v, ch, brokers);
            }

        }

        /// <summary>
        /// Decodes a List of TrappingPresetInfo from a BinaryReader buffer and returns a List of TrappingPresetInfo.
        /// </summary>
        /// <param name="data">BinaryReader</param>
        /// <param name="ch">Ixvera.Proglibs.Ipc2.ConnectionHandler</param>
        /// <param name="brokers"><see cref="IInterfaceBrokers">IInterfaceBrokers</see></param>
        /// <returns>IList TrappingPresetInfo</returns>
        public static List<TrappingPresetInfo> Decode(BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            // Reads the count written by Encode. The reader must sit exactly at it.
            int length = data.ReadInt32();
            // A negative count throws, and zero gives an empty list.
            List<TrappingPresetInfo> anonymous = new List<TrappingPresetInfo>(length);
            for(int i = 0; i < length; ++i)
            {
                // Presets are decoded in order, and an exception leaves the reader partway through
                // the list.
                anonymous.Add(TrappingPresetInfoMarshaller.Decode(data, ch, brokers));
            }
            return anonymous;

        }


    }
}
