namespace Ixvera.IFace.Colori {
  
  /// <summary>
  /// Written as a 4-byte int, so the size never depends on the value.
  /// </summary>
  public static class TrapEndStyleMarshaller {
    public static int SizeOf(TrapEndStyle value) {
      return 4;
    }
    
    public static void Encode(System.IO.BinaryWriter toSend, TrapEndStyle value, Ixvera.Proglibs.Ipc2.ConnectionHandler ch)  {
      toSend.Write((int) value);
    }
    
    public static TrapEndStyle Decode(System.IO.BinaryReader data, Ixvera.Proglibs.Ipc2.ConnectionHandler ch) {
      return (TrapEndStyle) data.ReadInt32();
    }
  }
}
