namespace Ixvera.IFace.Colori {
  
  /// <summary>
  /// Written as a 4-byte int, so the size never depends on the value.
  /// </summary>
  public static class ContinentMarshaller {
    public static int SizeOf(Continent value) {
      return 4;
    }
    
    public static void Encode(System.IO.BinaryWriter toSend, Continent value, Ixvera.Proglibs.Ipc2.ConnectionHandler ch)  {
      toSend.Write((int) value);
    }
    
    public static Continent Decode(System.IO.BinaryReader data, Ixvera.Proglibs.Ipc2.ConnectionHandler ch) {
      return (Continent) data.ReadInt32();
    }
  }
}
