/*
 * Puts a ChartTargetType on the wire as an Int32 and casts an Int32 back into the enum when
 * decoding.
 */
namespace Ixvera.IFace.Colori {
  
  public static class ChartTargetTypeMarshaller {
    /// <summary>
    /// The size is fixed and matches what Encode writes.
    /// </summary>
    public static int SizeOf(ChartTargetType value) {
      return 4;
    }
    
    public static void Encode(System.IO.BinaryWriter toSend, ChartTargetType value, Ixvera.Proglibs.Ipc2.ConnectionHandler ch)  {
      toSend.Write((int) value);
    }
    
    public static ChartTargetType Decode(System.IO.BinaryReader data, Ixvera.Proglibs.Ipc2.ConnectionHandler ch) {
      return (ChartTargetType) data.ReadInt32();
    }
  }
}
