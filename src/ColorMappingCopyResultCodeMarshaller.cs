namespace Ixvera.IFace.Colori {
  
  /// <summary>
  /// Written as a 4-byte int, so the size never depends on the value.
  /// </summary>
  public static class ColorMappingCopyResultCodeMarshaller {
    public static int SizeOf(ColorMappingCopyResultCode value) {
      return 4;
    }
    
    public static void Encode(System.IO.BinaryWriter toSend, ColorMappingCopyResultCode value, Ixvera.Proglibs.Ipc2.ConnectionHandler ch)  {
      toSend.Write((int) value);
    }
    
    public static ColorMappingCopyResultCode Decode(System.IO.BinaryReader data, Ixvera.Proglibs.Ipc2.ConnectionHandler ch) {
      return (ColorMappingCopyResultCode) data.ReadInt32();
    }
  }
}
