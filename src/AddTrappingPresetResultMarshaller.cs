/*
 * Sends an AddTrappingPresetResult as its underlying 32-bit integer and restores it by reading an
 * Int32 and casting it back.
 */
namespace Ixvera.IFace.Colori {
  
  public static class AddTrappingPresetResultMarshaller {
    /// <summary>
    /// 4 is the number of bytes that BinaryWriter.Write(int) emits.
    /// </summary>
    public static int SizeOf(AddTrappingPresetResult value) {
      return 4;
    }
    
    public static void Encode(System.IO.BinaryWriter toSend, AddTrappingPresetResult value, Ixvera.Proglibs.Ipc2.ConnectionHandler ch)  {
      toSend.Write((int) value);
    }
    
    public static AddTrappingPresetResult Decode(System.IO.BinaryReader data, Ixvera.Proglibs.Ipc2.ConnectionHandler ch) {
      return (AddTrappingPresetResult) data.ReadInt32();
    }
  }
}
