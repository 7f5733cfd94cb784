namespace Ixvera.IFace.Colori {
  
  /// <summary>
  /// Written as a 4-byte int, so the size never depends on the value.
  /// </summary>
  public static class ColorMappingGroupRemoveResultCodeMarshaller {
    public static int SizeOf(ColorMappingGroupRemoveResultCode value) {
      return 4;
    }
    
    public static void Encode(System.IO.BinaryWriter toSend, ColorMappingGroupRemoveResultCode value, Ixvera.Proglibs.Ipc2.ConnectionHandler ch)  {
      toSend.Write((int) value);
    }
    
    public static ColorMappingGroupRemoveResultCode Decode(System.IO.BinaryReader data, Ixvera.Proglibs.Ipc2.ConnectionHandler ch) {
      return (ColorMappingGroupRemoveResultCode) data.ReadInt32();
    }
  }
}
