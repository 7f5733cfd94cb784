namespace Ixvera.IFace.Colori {
  
  /// <summary>
  /// Written as a 4-byte int, so the size never depends on the value.
  /// </summary>
  public static class BarResultTypeMarshaller {
    public static int SizeOf(BarResultType value) {
      return 4;
    }
    
    public static void Encode(System.IO.BinaryWriter toSend, BarResultType value, Ixvera.Proglibs.Ipc2.ConnectionHandler ch)  {
      toSend.Write((int) value);
    }
    
    public static BarResultType Decode(System.IO.BinaryReader data, Ixvera.Proglibs.Ipc2.ConnectionHandler ch) {
      return (BarResultType) data.ReadInt32();
    }
  }
}
