namespace Ixvera.IFace.Colori {
  
  /// <summary>
  /// Written as a 4-byte int, so the size never depends on the value.
  /// </summary>
  public static class UpdateTrappingPresetResultMarshaller {
    public static int SizeOf(UpdateTrappingPresetResult value) {
      return 4;
    }
    
    public static void Encode(System.IO.BinaryWriter toSend, UpdateTrappingPresetResult value, Ixvera.Proglibs.Ipc2.ConnectionHandler ch)  {
      toSend.Write((int) value);
    }
    
    public static UpdateTrappingPresetResult Decode(System.IO.BinaryReader data, Ixvera.Proglibs.Ipc2.ConnectionHandler ch) {
      return (UpdateTrappingPresetResult) data.ReadInt32();
    }
  }
}
