using System.Collections.Generic;
using System.IO;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// Marshaller for List of ColorValidationScenario.
    /// </summary>
    public static class ColorValidationScenarioListMarshaller
    {
        /// <summary>
        /// The size in bytes when decoding from BinaryWriter buffer into a List of ColorValidationScenario.
        /// If all the types involved are primitive types or user-defined types (structures) 
        /// then the value should be accurate. If there are arrays or strings then
        /// the size should be good enough to support the majority of decodings.
        /// </summary>
        /// <param name="value">value</param>
        /// <returns>int</returns>
        public static int SizeOf (List<ColorValidationScenario> value)
        {
            // The 4 bytes are for the count prefix. For example, two scenarios of 40 bytes each
            // give 4 + 80 = 84.
            int size = 4;
            
            foreach (ColorValidationScenario d in value)
            {
                // The total is only as accurate as ColorValidationScenarioMarshaller.SizeOf.
                // Variable-length content makes it an estimate.
                size += ColorValidationScenarioMarshaller.SizeOf(d);
            }
            return size;
        }

        /// <summary>
        /// Encodes a List of ColorValidationScenario into a BinaryWriter buffer ready to be sent through a ConnectionHandler.
        /// </summary>
        /// <param name="toSend">BinaryWriter</param>
        /// <param name="colorValidationScenarioList">colorValidationScenarioList</param>
        /// <param name="ch">Ixvera.Proglibs.Ipc2.ConnectionHandler</param>
        /// <param name="brokers"><see cref="IInterfaceBrokers">IInterfaceBrokers</see></param>
        public static void Encode(BinaryWriter toSend, List<ColorValidationScenario> colorValidationScenarioList, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            // The count and the encoded elements both come from this copy, so they always match.
            // Null input throws before any write.
            List<ColorValidationScenario> list = new List<ColorValidationScenario>(colorValidationScenarioList);
            int count = list.Count;
            // Decode reads this Int32 before any scenario, so the two must stay in this order.
            toSend.Write(count);
            foreach (ColorValidationScenario v in list)
            {
                ColorValidationScenarioMarshaller.Encode(toSend, v, ch, brokers);
            }

        }

        /// <summary>
        /// Decodes a List of ColorValidationScenario from a BinaryReader buffer and returns a List of ColorValidationScenario.
        /// </summary>
        /// <param name="data">BinaryReader</param>
        /// <param name="ch">Ixvera.Proglibs.Ipc2.ConnectionHandler</param>
        /// <param name="brokers"><see cref="IInterfaceBrokers">IInterfaceBrokers</see></param>
        /// <returns>IList ColorValidationScenario</returns>
        public static List<ColorValidationScenario> Decode(BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            // The reader must sit at this list's prefix. Elements follow in the order they were
            // encoded.
            int length = data.ReadInt32();
            // A negative count makes the constructor throw. Zero yields an empty list.
            List<ColorValidationScenario> anonymous = new List<ColorValidationScenario>(length);
            for(int i = 0; i < length; ++i)
            {
                // Each scenario is decoded in sequence, so an exception partway through leaves the
                // reader inside the list.
                anonymous.Add(ColorValidationScenarioMarshaller.Decode(data, ch, brokers));
            }
            return anonymous;

        }


    }
}
