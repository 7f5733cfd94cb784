namespace Ixvera.IFace.Colori {
  
  /// <summary>
  /// Written as a 4-byte int, so the size never depends on the value.
  /// </summary>
  public static class ProfileTypeMarshaller {
    public static int SizeOf(ProfileType value) {
      return 4;
    }
    
    public static void Encode(System.IO.BinaryWriter toSend, ProfileType value, Ixvera.Proglibs.Ipc2.ConnectionHandler ch)  {
      toSend.Write((int) value);
    }
    
    public static ProfileType Decode(System.IO.BinaryReader data, Ixvera.Proglibs.Ipc2.ConnectionHandler ch) {
      return (ProfileType) data.ReadInt32();
    }
  }
}
