namespace Ixvera.IFace.Colori {
  
  /// <summary>
  /// Written as a 4-byte int, so the size never depends on the value.
  /// </summary>
  public static class ColorMappingUpdateResultCodeMarshaller {
    public static int SizeOf(ColorMappingUpdateResultCode value) {
      return 4;
    }
    
    public static void Encode(System.IO.BinaryWriter toSend, ColorMappingUpdateResultCode value, Ixvera.Proglibs.Ipc2.ConnectionHandler ch)  {
      toSend.Write((int) value);
    }
    
    public static ColorMappingUpdateResultCode Decode(System.IO.BinaryReader data, Ixvera.Proglibs.Ipc2.ConnectionHandler ch) {
      return (ColorMappingUpdateResultCode) data.ReadInt32();
    }
  }
}
