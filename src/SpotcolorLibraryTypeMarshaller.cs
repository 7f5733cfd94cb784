namespace Ixvera.IFace.Colori {
  
  /// <summary>
  /// Written as a 4-byte int, so the size never depends on the value.
  /// </summary>
  public static class SpotcolorLibraryTypeMarshaller {
    public static int SizeOf(SpotcolorLibraryType value) {
      return 4;
    }
    
    public static void Encode(System.IO.BinaryWriter toSend, SpotcolorLibraryType value, Ixvera.Proglibs.Ipc2.ConnectionHandler ch)  {
      toSend.Write((int) value);
    }
    
    public static SpotcolorLibraryType Decode(System.IO.BinaryReader data, Ixvera.Proglibs.Ipc2.ConnectionHandler ch) {
      return (SpotcolorLibraryType) data.ReadInt32();
    }
  }
}
