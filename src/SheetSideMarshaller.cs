namespace Ixvera.IFace.Colori {
  
  /// <summary>
  /// Written as a 4-byte int, so the size never depends on the value.
  /// </summary>
  public static class SheetSideMarshaller {
    public static int SizeOf(SheetSide value) {
      return 4;
    }
    
    public static void Encode(System.IO.BinaryWriter toSend, SheetSide value, Ixvera.Proglibs.Ipc2.ConnectionHandler ch)  {
      toSend.Write((int) value);
    }
    
    public static SheetSide Decode(System.IO.BinaryReader data, Ixvera.Proglibs.Ipc2.ConnectionHandler ch) {
      return (SheetSide) data.ReadInt32();
    }
  }
}
