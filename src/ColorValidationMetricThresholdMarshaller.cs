/*
 * Converts a ColorValidationMetricThreshold to and from a binary stream by writing the metric Type
 * and then its Tolerance. SizeOf, Encode and Decode must keep that order so the reader takes the
 * Type bytes first and the Tolerance bytes after them.
 */
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// Writes Type, Tolerance, in that order.
    /// </summary>
    public static class ColorValidationMetricThresholdMarshaller
    {
        public static int SizeOf(ColorValidationMetricThreshold value)
        {
            var size = 0;
            size += ColorValidationTypeMarshaller.SizeOf(value.Type);
            size += ValidationToleranceMarshaller.SizeOf(value.Tolerance);
            return size;
        }

        public static void Encode(System.IO.BinaryWriter toSend, ColorValidationMetricThreshold item, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            ColorValidationTypeMarshaller.Encode(toSend, item.Type, ch);
            // Tolerance is a nested object, so its marshaller receives brokers as well as ch;
            // Decode passes the same pair when reading it back.
            ValidationToleranceMarshaller.Encode(toSend, item.Tolerance, ch, brokers);
        }

        public static ColorValidationMetricThreshold Decode(System.IO.BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            var obj = new ColorValidationMetricThreshold();
            obj.Type = ColorValidationTypeMarshaller.Decode(data, ch);
            // Reads the tolerance only after the Type value, mirroring the write order in Encode.
            obj.Tolerance = ValidationToleranceMarshaller.Decode(data, ch, brokers);
            return obj;
        }
    }
}
