/*
 * Round-trips a MeasurementModeType through its Int32 representation, and SizeOf gives the
 * matching fixed length of 4 bytes.
 */
namespace Ixvera.IFace.Colori {
  
  public static class MeasurementModeTypeMarshaller {
    public static int SizeOf(MeasurementModeType value) {
      return 4;
    }
    
    public static void Encode(System.IO.BinaryWriter toSend, MeasurementModeType value, Ixvera.Proglibs.Ipc2.ConnectionHandler ch)  {
      toSend.Write((int) value);
    }
    
    public static MeasurementModeType Decode(System.IO.BinaryReader data, Ixvera.Proglibs.Ipc2.ConnectionHandler ch) {
      // The enum is rebuilt by a direct cast.
      return (MeasurementModeType) data.ReadInt32();
    }
  }
}
