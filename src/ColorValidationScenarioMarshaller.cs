/*
 * Converts a ColorValidationScenario to and from a binary stream: an int Id, the Name string, the
 * ChartTarget value and then the list of metric thresholds. SizeOf adds up each field's encoded
 * length, Encode writes the fields, and Decode reads them back into a new scenario, all in that
 * one order. The threshold list goes through its own list marshaller, which also receives brokers.
 */
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// Writes Id, Name, ChartTarget, MetricThresholds, in that order.
    /// </summary>
    public static class ColorValidationScenarioMarshaller
    {
        public static int SizeOf(ColorValidationScenario value)
        {
            var size = 0;
            size += IntMarshaller.SizeOf(value.Id);
            size += StringMarshaller.SizeOf(value.Name);
            size += ChartTargetTypeMarshaller.SizeOf(value.ChartTarget);
            // The list's size comes from the list marshaller, so the number and content of
            // thresholds decide this part of the total.
            size += ColorValidationMetricThresholdsMarshaller.SizeOf(value.MetricThresholds);
            return size;
        }

        public static void Encode(System.IO.BinaryWriter toSend, ColorValidationScenario item, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            IntMarshaller.Encode(toSend, item.Id, ch);
            StringMarshaller.Encode(toSend, item.Name, ch);
            ChartTargetTypeMarshaller.Encode(toSend, item.ChartTarget, ch);
            ColorValidationMetricThresholdsMarshaller.Encode(toSend, item.MetricThresholds, ch, brokers);
        }

        public static ColorValidationScenario Decode(System.IO.BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            var obj = new ColorValidationScenario();
            obj.Id = IntMarshaller.Decode(data, ch);
            obj.Name = StringMarshaller.Decode(data, ch);
            obj.ChartTarget = ChartTargetTypeMarshaller.Decode(data, ch);
            // The thresholds are read last because Encode writes them last, after the three fixed
            // fields.
            obj.MetricThresholds = ColorValidationMetricThresholdsMarshaller.Decode(data, ch, brokers);
            return obj;
        }
    }
}
