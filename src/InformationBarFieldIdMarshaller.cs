namespace Ixvera.IFace.Colori {
  
  /// <summary>
  /// Written as a 4-byte int, so the size never depends on the value.
  /// </summary>
  public static class InformationBarFieldIdMarshaller {
    public static int SizeOf(InformationBarFieldId value) {
      return 4;
    }
    
    public static void Encode(System.IO.BinaryWriter toSend, InformationBarFieldId value, Ixvera.Proglibs.Ipc2.ConnectionHandler ch)  {
      toSend.Write((int) value);
    }
    
    public static InformationBarFieldId Decode(System.IO.BinaryReader data, Ixvera.Proglibs.Ipc2.ConnectionHandler ch) {
      return (InformationBarFieldId) data.ReadInt32();
    }
  }
}
