namespace Ixvera.IFace.Colori {
  
  /// <summary>
  /// Written as a 4-byte int, so the size never depends on the value.
  /// </summary>
  public static class TrapJoinStyleMarshaller {
    public static int SizeOf(TrapJoinStyle value) {
      return 4;
    }
    
    public static void Encode(System.IO.BinaryWriter toSend, TrapJoinStyle value, Ixvera.Proglibs.Ipc2.ConnectionHandler ch)  {
      toSend.Write((int) value);
    }
    
    public static TrapJoinStyle Decode(System.IO.BinaryReader data, Ixvera.Proglibs.Ipc2.ConnectionHandler ch) {
      return (TrapJoinStyle) data.ReadInt32();
    }
  }
}
