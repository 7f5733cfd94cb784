namespace Ixvera.IFace.Colori {
  
  /// <summary>
  /// Written as a 4-byte int, so the size never depends on the value.
  /// </summary>
  public static class ColorMappingGroupUpdateResultCodeMarshaller {
    public static int SizeOf(ColorMappingGroupUpdateResultCode value) {
      return 4;
    }
    
    public static void Encode(System.IO.BinaryWriter toSend, ColorMappingGroupUpdateResultCode value, Ixvera.Proglibs.Ipc2.ConnectionHandler ch)  {
      toSend.Write((int) value);
    }
    
    public static ColorMappingGroupUpdateResultCode Decode(System.IO.BinaryReader data, Ixvera.Proglibs.Ipc2.ConnectionHandler ch) {
      return (ColorMappingGroupUpdateResultCode) data.ReadInt32();
    }
  }
}
