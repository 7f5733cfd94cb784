namespace Ixvera.IFace.Colori {
  
  /// <summary>
  /// Written as a 4-byte int, so the size never depends on the value.
  /// </summary>
  public static class MaximumCoveragePriorityMarshaller {
    public static int SizeOf(MaximumCoveragePriority value) {
      return 4;
    }
    
    public static void Encode(System.IO.BinaryWriter toSend, MaximumCoveragePriority value, Ixvera.Proglibs.Ipc2.ConnectionHandler ch)  {
      toSend.Write((int) value);
    }
    
    public static MaximumCoveragePriority Decode(System.IO.BinaryReader data, Ixvera.Proglibs.Ipc2.ConnectionHandler ch) {
      return (MaximumCoveragePriority) data.ReadInt32();
    }
  }
}
