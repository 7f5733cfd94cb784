/*
 * Serializes a ParseColorBarResult as its result type followed by an optional ColorBar. Encode and
 * Decode share one order: the result type, then a presence flag, then the bar only when the flag
 * is true.
 */
using System.IO;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
  public static class ParseColorBarResultMarshaller
  {
    public static int SizeOf(ParseColorBarResult value)
    {
      return
      0 +
      ParseColorBarResultTypeMarshaller.SizeOf(value.ResultType) +
      (1 + (value.ColorBar == null ? 0 : ColorBarMarshaller.SizeOf(value.ColorBar)))
      ;
    }

    public static void Encode(BinaryWriter toSend, ParseColorBarResult item, ConnectionHandler ch, IInterfaceBrokers brokers)
    {
      {
        ParseColorBarResultTypeMarshaller.Encode(toSend, item.ResultType, ch);
      }
      {
        var localNull = item.ColorBar;

        // BinaryWriter writes a bool as one byte, which is the 1 in SizeOf; a null ColorBar is
        // sent as this flag alone.
        toSend.Write(localNull != null);
        if (localNull != null) { ColorBarMarshaller.Encode(toSend, localNull, ch, brokers); }
      }
    }

    public static ParseColorBarResult Decode(BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
    {
      var result = new ParseColorBarResult
      {
        ResultType = ParseColorBarResultTypeMarshaller.Decode(data, ch)
      }
      ;
      if (data.ReadBoolean()) { result.ColorBar = ColorBarMarshaller.Decode(data, ch, brokers); }
      return result;
    }
  }
}
