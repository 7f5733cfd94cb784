namespace Ixvera.IFace.Colori {
  
  /// <summary>
  /// Written as a 4-byte int, so the size never depends on the value.
  /// </summary>
  public static class ParseColorBarResultTypeMarshaller {
    public static int SizeOf(ParseColorBarResultType value) {
      return 4;
    }
    
    public static void Encode(System.IO.BinaryWriter toSend, ParseColorBarResultType value, Ixvera.Proglibs.Ipc2.ConnectionHandler ch)  {
      toSend.Write((int) value);
    }
    
    public static ParseColorBarResultType Decode(System.IO.BinaryReader data, Ixvera.Proglibs.Ipc2.ConnectionHandler ch) {
      return (ParseColorBarResultType) data.ReadInt32();
    }
  }
}
