namespace Ixvera.IFace.Colori {
  
  /// <summary>
  /// Written as a 4-byte int, so the size never depends on the value.
  /// </summary>
  public static class ImageTrapPlacementMarshaller {
    public static int SizeOf(ImageTrapPlacement value) {
      return 4;
    }
    
    public static void Encode(System.IO.BinaryWriter toSend, ImageTrapPlacement value, Ixvera.Proglibs.Ipc2.ConnectionHandler ch)  {
      toSend.Write((int) value);
    }
    
    public static ImageTrapPlacement Decode(System.IO.BinaryReader data, Ixvera.Proglibs.Ipc2.ConnectionHandler ch) {
      return (ImageTrapPlacement) data.ReadInt32();
    }
  }
}
