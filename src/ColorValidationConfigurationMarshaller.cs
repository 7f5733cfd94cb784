/*
 * Converts a ColorValidationConfiguration to and from a binary stream, field by field, through the
 * marshallers for MeasurementModeType and WhitePointScalingType. The three methods walk the fields
 * in the same order, MeasurementMode and then WhitePointScaling, and that shared order is the wire
 * layout.
 */
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// Writes MeasurementMode, WhitePointScaling, in that order.
    /// </summary>
    public static class ColorValidationConfigurationMarshaller
    {
        /// <summary>
        /// Gives the encoded length as the sum of the two field sizes, matching exactly what Encode
        /// writes.
        /// </summary>
        public static int SizeOf(ColorValidationConfiguration value)
        {
            var size = 0;
            size += MeasurementModeTypeMarshaller.SizeOf(value.MeasurementMode);
            size += WhitePointScalingTypeMarshaller.SizeOf(value.WhitePointScaling);
            return size;
        }

        public static void Encode(System.IO.BinaryWriter toSend, ColorValidationConfiguration item, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            MeasurementModeTypeMarshaller.Encode(toSend, item.MeasurementMode, ch);
            WhitePointScalingTypeMarshaller.Encode(toSend, item.WhitePointScaling, ch);
        }

        /// <summary>
        /// Reads MeasurementMode before WhitePointScaling because Encode wrote them in that order;
        /// swapping the two lines would mix up the values.
        /// </summary>
        public static ColorValidationConfiguration Decode(System.IO.BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            var obj = new ColorValidationConfiguration();
            obj.MeasurementMode = MeasurementModeTypeMarshaller.Decode(data, ch);
            obj.WhitePointScaling = WhitePointScalingTypeMarshaller.Decode(data, ch);
            return obj;
        }
    }
}
