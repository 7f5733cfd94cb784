/*
 * Serializes MeasurementAccuracyThresholds as a description string followed by four double
 * thresholds for average, maximum, green and red ΔE00. SizeOf adds the sizes of the same five
 * fields that Encode writes, and Decode reads them in the identical order. Reordering a field in
 * one method but not the others misaligns every later value on the stream.
 */
using System.IO;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
  public static class MeasurementAccuracyThresholdsMarshaller
  {
    public static int SizeOf(MeasurementAccuracyThresholds value)
    {
      return
      0 +
      StringMarshaller.SizeOf(value.Description) +
      DoubleMarshaller.SizeOf(value.AvgDeltaE00) +
      DoubleMarshaller.SizeOf(value.MaxDeltaE00) +
      DoubleMarshaller.SizeOf(value.GreenDeltaE00) +
      DoubleMarshaller.SizeOf(value.RedDeltaE00)
      ;
    }

    public static void Encode(BinaryWriter toSend, MeasurementAccuracyThresholds item, ConnectionHandler ch, IInterfaceBrokers brokers)
    {
      {
        StringMarshaller.Encode(toSend, item.Description, ch);
      }
      {
        DoubleMarshaller.Encode(toSend, item.AvgDeltaE00, ch);
      }
      {
        DoubleMarshaller.Encode(toSend, item.MaxDeltaE00, ch);
      }
      {
        DoubleMarshaller.Encode(toSend, item.GreenDeltaE00, ch);
      }
      {
        DoubleMarshaller.Encode(toSend, item.RedDeltaE00, ch);
      }
    }

    public static MeasurementAccuracyThresholds Decode(BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
    {
      // Object initializer assignments run in textual order, so this order is the read order and
      // must match Encode.
      return new MeasurementAccuracyThresholds
      {
        Description = StringMarshaller.Decode(data, ch),
        AvgDeltaE00 = DoubleMarshaller.Decode(data, ch),
        MaxDeltaE00 = DoubleMarshaller.Decode(data, ch),
        GreenDeltaE00 = DoubleMarshaller.Decode(data, ch),
        RedDeltaE00 = DoubleMarshaller.Decode(data, ch)
      }
      ;
    }
  }
}
