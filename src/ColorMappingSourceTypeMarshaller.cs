namespace Ixvera.IFace.Colori {
  
  /// <summary>
  /// Written as a 4-byte int, so the size never depends on the value.
  /// </summary>
  public static class ColorMappingSourceTypeMarshaller {
    public static int SizeOf(ColorMappingSourceType value) {
      return 4;
    }
    
    public static void Encode(System.IO.BinaryWriter toSend, ColorMappingSourceType value, Ixvera.Proglibs.Ipc2.ConnectionHandler ch)  {
      toSend.Write((int) value);
    }
    
    public static ColorMappingSourceType Decode(System.IO.BinaryReader data, Ixvera.Proglibs.Ipc2.ConnectionHandler ch) {
      return (ColorMappingSourceType) data.ReadInt32();
    }
  }
}
