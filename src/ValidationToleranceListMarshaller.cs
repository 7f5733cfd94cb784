using System.Collections.Generic;
using System.IO;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// Marshaller for List of ValidationTolerance.
    /// </summary>
    public static class ValidationToleranceListMarshaller
    {
        /// <summary>
        /// The size in bytes when decoding from BinaryWriter buffer into a List of ValidationTolerance.
        /// If all the types involved are primitive types or user-defined types (structures) 
        /// then the value should be accurate. If there are arrays or strings then
        /// the size should be good enough to support the majority of decodings.
        /// </summary>
        /// <param name="value">value</param>
        /// <returns>int</returns>
        public static int SizeOf (List<ValidationTolerance> value)
        {
            // The 4 bytes are for the count. For example, four tolerances of 16 bytes each give 4
            // + 64 = 68.
            int size = 4;
            
            foreach (ValidationTolerance d in value)
            {
                // Each element adds ValidationToleranceMarshaller.SizeOf, so the total is only as
                // exact as that figure.
                size += ValidationToleranceMarshaller.SizeOf(d);
            }
            return size;
        }

        /// <summary>
        /// Encodes a List of ValidationTolerance into a BinaryWriter buffer ready to be sent through a ConnectionHandler.
        /// </summary>
        /// <param name="toSend">BinaryWriter</param>
        /// <param name="validationToleranceList">validationToleranceList</param>
        /// <param name="ch">Ixvera.Proglibs.Ipc2.ConnectionHandler</param>
        /// <param name="brokers"><see cref="IInterfaceBrokers">IInterfaceBrokers</see></param>
        public static void Encode(BinaryWriter toSend, List<ValidationTolerance> validationToleranceList, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            // Taking a copy keeps the written count equal to the number of tolerances encoded.
            // Null input throws before anything is written.
            List<ValidationTolerance> list = new List<ValidationTolerance>(validationToleranceList);
            int count = list.Count;
            // The Int32 count comes first because Decode reads it before the elements. An empty
            // list writes only this prefix.
            toSend.Write(count);
            foreach (ValidationTolerance v in list)
            {
                ValidationToleranceMarshaller.Encode(toSend, v, ch, brokers);
            }

        }

        /// <summary>
        /// Decodes a List of ValidationTolerance from a BinaryReader buffer and returns a List of ValidationTolerance.
        /// </summary>
        /// <param name="data">BinaryReader</param>
        /// <param name="ch">Ixvera.Proglibs.Ipc2.ConnectionHandler</param>
        /// <param name="brokers"><see cref="IInterfaceBrokers">IInterfaceBrokers</see></param>
        /// <returns>IList ValidationTolerance</returns>
        public static List<ValidationTolerance> Decode(BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            // Must read the count at the position where Encode wrote it.
            int length = data.ReadInt32();
            // A negative count makes the constructor throw. Zero yields an empty list.
            List<ValidationTolerance> anonymous = new List<ValidationTolerance>(length);
            for(int i = 0; i < length; ++i)
            {
                // Tolerances come back in the order they were encoded.
                anonymous.Add(ValidationToleranceMarshaller.Decode(data, ch, brokers));
            }
            return anonymous;

        }


    }
}
