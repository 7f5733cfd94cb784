/*
 * Converts a GetColorValidationScenarioResult to and from a binary stream: the result code, a
 * one-byte flag, and then the scenario only when one is present. The flag carries the null or
 * non-null state across the wire, and Decode relies on it to know whether scenario bytes follow.
 * SizeOf counts the same parts, so it must change whenever Encode changes.
 */
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// Writes ResultCode, ColorValidationScenario, in that order.
    /// </summary>
    public static class GetColorValidationScenarioResultMarshaller
    {
        public static int SizeOf(GetColorValidationScenarioResult value)
        {
            var size = 0;
            size += GetColorValidationScenarioResultCodeMarshaller.SizeOf(value.ResultCode);
            // The flag byte is always written; ColorValidationScenario follows it only when it is set.
            size += 1;
            // For example, with no scenario the size is the result code's size plus 1; with a
            // scenario, the scenario's own encoded size is added as well.
            if (value.ColorValidationScenario != null)
            {
                size += ColorValidationScenarioMarshaller.SizeOf(value.ColorValidationScenario);
            }
            return size;
        }

        public static void Encode(System.IO.BinaryWriter toSend, GetColorValidationScenarioResult item, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            GetColorValidationScenarioResultCodeMarshaller.Encode(toSend, item.ResultCode, ch);
            // Written as a single byte by BinaryWriter, true when a scenario follows and false
            // when it does not.
            toSend.Write(item.ColorValidationScenario != null);
            if (item.ColorValidationScenario != null)
            {
                ColorValidationScenarioMarshaller.Encode(toSend, item.ColorValidationScenario, ch, brokers);
            }
        }

        public static GetColorValidationScenarioResult Decode(System.IO.BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            var obj = new GetColorValidationScenarioResult();
            obj.ResultCode = GetColorValidationScenarioResultCodeMarshaller.Decode(data, ch);
            // A false flag means no scenario bytes were written, so reading stops here and
            // ColorValidationScenario stays null.
            if (data.ReadBoolean())
            {
                // The scenario marshaller reads Id, Name, ChartTarget and the thresholds in that
                // order.
                obj.ColorValidationScenario = ColorValidationScenarioMarshaller.Decode(data, ch, brokers);
            }
            return obj;
        }
    }
}
