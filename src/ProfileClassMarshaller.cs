namespace Ixvera.IFace.Colori {
  
  /// <summary>
  /// Written as a 4-byte int, so the size never depends on the value.
  /// </summary>
  public static class ProfileClassMarshaller {
    public static int SizeOf(ProfileClass value) {
      return 4;
    }
    
    public static void Encode(System.IO.BinaryWriter toSend, ProfileClass value, Ixvera.Proglibs.Ipc2.ConnectionHandler ch)  {
      toSend.Write((int) value);
    }
    
    public static ProfileClass Decode(System.IO.BinaryReader data, Ixvera.Proglibs.Ipc2.ConnectionHandler ch) {
      return (ProfileClass) data.ReadInt32();
    }
  }
}
