/*
 * Encodes a WhitePointScalingType as a 32-bit integer and decodes it by casting an Int32 read from
 * the stream.
 */
namespace Ixvera.IFace.Colori {
  
  public static class WhitePointScalingTypeMarshaller {
    /// <summary>
    /// This is fixed at 4 because the enum is always sent as an Int32.
    /// </summary>
    public static int SizeOf(WhitePointScalingType value) {
      return 4;
    }
    
    public static void Encode(System.IO.BinaryWriter toSend, WhitePointScalingType value, Ixvera.Proglibs.Ipc2.ConnectionHandler ch)  {
      toSend.Write((int) value);
    }
    
    public static WhitePointScalingType Decode(System.IO.BinaryReader data, Ixvera.Proglibs.Ipc2.ConnectionHandler ch) {
      return (WhitePointScalingType) data.ReadInt32();
    }
  }
}
