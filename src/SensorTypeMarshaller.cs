/*
 * Maps a SensorType to and from a 4-byte Int32 on the wire.
 */
namespace Ixvera.IFace.Colori {
  
  public static class SensorTypeMarshaller {
    public static int SizeOf(SensorType value) {
      return 4;
    }
    
    /// <summary>
    /// The enum's numeric value is written, not its name.
    /// </summary>
    public static void Encode(System.IO.BinaryWriter toSend, SensorType value, Ixvera.Proglibs.Ipc2.ConnectionHandler ch)  {
      toSend.Write((int) value);
    }
    
    public static SensorType Decode(System.IO.BinaryReader data, Ixvera.Proglibs.Ipc2.ConnectionHandler ch) {
      return (SensorType) data.ReadInt32();
    }
  }
}
