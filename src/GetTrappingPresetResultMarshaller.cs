/*
 * Serializes a GetTrappingPresetResult over an Ipc2 connection. SizeOf predicts the byte count,
 * Encode writes the Ok flag and then an optional TrappingSettings, and Decode reads them back in
 * that same order.
 */
using System.IO;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
  public static class GetTrappingPresetResultMarshaller
  {
    public static int SizeOf(GetTrappingPresetResult value)
    {
      return
      0 +
      BoolMarshaller.SizeOf(value.Ok) +
      (1 + (value.TrappingSettings == null ? 0 : TrappingSettingsMarshaller.SizeOf(value.TrappingSettings)))
      ;
    }

    public static void Encode(BinaryWriter toSend, GetTrappingPresetResult item, ConnectionHandler ch, IInterfaceBrokers brokers)
    {
      {
        BoolMarshaller.Encode(toSend, item.Ok, ch);
      }
      {
        var localNull = item.TrappingSettings;

        // Writes one presence byte even when TrappingSettings is null; the 1 + term in SizeOf
        // counts it, and Decode reads it first to decide whether settings follow.
        toSend.Write(localNull != null);
        if (localNull != null) { TrappingSettingsMarshaller.Encode(toSend, localNull, ch, brokers); }
      }
    }

    public static GetTrappingPresetResult Decode(BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
    {
      var result = new GetTrappingPresetResult
      {
        Ok = BoolMarshaller.Decode(data, ch)
      }
      ;
      // A false flag means nothing more is read here, so TrappingSettings keeps whatever the
      // initializer gave it.
      if (data.ReadBoolean()) { result.TrappingSettings = TrappingSettingsMarshaller.Decode(data, ch, brokers); }
      return result;
    }
  }
}
