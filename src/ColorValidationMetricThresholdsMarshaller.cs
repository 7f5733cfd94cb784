using System.Collections.Generic;
using System.IO;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// Marshaller for List of ColorValidationMetricThreshold.
    /// </summary>
    public static class ColorValidationMetricThresholdsMarshaller
    {
        /// <summary>
        /// The size in bytes when decoding from BinaryWriter buffer into a List of ColorValidationMetricThreshold.
        /// If all the types involved are primitive types or user-defined types (structures) 
        /// then the value should be accurate. If there are arrays or strings then
        /// the size should be good enough to support the majority of decodings.
        /// </summary>
        /// <param name="value">value</param>
        /// <returns>int</returns>
        public static int SizeOf (List<ColorValidationMetricThreshold> value)
        {
            // Begins at 4 for the count. For example, six thresholds of 12 bytes each give 4 + 72
            // = 76.
            int size = 4;
            
            foreach (ColorValidationMetricThreshold d in value)
            {
                // Each threshold adds what ColorValidationMetricThresholdMarshaller.SizeOf
                // reports, so this sum is exact only if those figures are.
                size += ColorValidationMetricThresholdMarshaller.SizeOf(d);
            }
            return size;
        }

        /// <summary>
        /// Encodes a List of ColorValidationMetricThreshold into a BinaryWriter buffer ready to be sent through a ConnectionHandler.
        /// </summary>
        /// <param name="toSend">BinaryWriter</param>
        /// <param name="colorValidationMetricThresholds">colorValidationMetricThresholds</param>
        /// <param name="ch">Ixvera.Proglibs.Ipc2.ConnectionHandler</param>
        /// <param name="brokers"><see cref="IInterfaceBrokers">IInterfaceBrokers</see></param>
        public static void Encode(BinaryWriter toSend, List<ColorValidationMetricThreshold> colorValidationMetricThresholds, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            // Working from a copy keeps the count written equal to the number of thresholds
            // encoded. A null list throws here.
            List<ColorValidationMetricThreshold> list = new List<ColorValidationMetricThreshold>(colorValidationMetricThresholds);
            int count = list.Count;
            // The count must precede the elements because Decode uses it to know how many to read.
            // An empty list writes only 4 bytes.
            toSend.Write(count);
            foreach (ColorValidationMetricThreshold v in list)
            {
                ColorValidationMetricThresholdMarshaller.Encode(toSend, v, ch, brokers);
            }

        }

        /// <summary>
        /// Decodes a List of ColorValidationMetricThreshold from a BinaryReader buffer and returns a List of ColorValidationMetricThreshold.
        /// </summary>
        /// <param name="data">BinaryReader</param>
        /// <param name="ch">Ixvera.Proglibs.Ipc2.ConnectionHandler</param>
        /// <param name="brokers"><see cref="IInterfaceBrokers">IInterfaceBrokers</see></param>
        /// <returns>IList ColorValidationMetricThreshold</returns>
        public static List<ColorValidationMetricThreshold> Decode(BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            // Reads the prefix written by Encode. The stream position must be exactly at it.
            int length = data.ReadInt32();
            // A negative count throws, and zero returns an empty list without reading further.
            List<ColorValidationMetricThreshold> anonymous = new List<ColorValidationMetricThreshold>(length);
            for(int i = 0; i < length; ++i)
            {
                // Thresholds come back in the order they were written.
                anonymous.Add(ColorValidationMetricThresholdMarshaller.Decode(data, ch, brokers));
            }
            return anonymous;

        }


    }
}
