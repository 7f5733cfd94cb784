namespace Ixvera.IFace.Colori {
  
  /// <summary>
  /// Written as a 4-byte int, so the size never depends on the value.
  /// </summary>
  public static class SpotcolorsRemoveResultMarshaller {
    public static int SizeOf(SpotcolorsRemoveResult value) {
      return 4;
    }
    
    public static void Encode(System.IO.BinaryWriter toSend, SpotcolorsRemoveResult value, Ixvera.Proglibs.Ipc2.ConnectionHandler ch)  {
      toSend.Write((int) value);
    }
    
    public static SpotcolorsRemoveResult Decode(System.IO.BinaryReader data, Ixvera.Proglibs.Ipc2.ConnectionHandler ch) {
      return (SpotcolorsRemoveResult) data.ReadInt32();
    }
  }
}
