/*
 * Writes a RemoveScenarioResultCode as a 32-bit integer and reads it back with ReadInt32 followed
 * by a cast to the enum.
 */
namespace Ixvera.IFace.Colori {
  
  public static class RemoveScenarioResultCodeMarshaller {
    /// <summary>
    /// The size is constant and does not depend on the value.
    /// </summary>
    public static int SizeOf(RemoveScenarioResultCode value) {
      return 4;
    }
    
    public static void Encode(System.IO.BinaryWriter toSend, RemoveScenarioResultCode value, Ixvera.Proglibs.Ipc2.ConnectionHandler ch)  {
      toSend.Write((int) value);
    }
    
    public static RemoveScenarioResultCode Decode(System.IO.BinaryReader data, Ixvera.Proglibs.Ipc2.ConnectionHandler ch) {
      return (RemoveScenarioResultCode) data.ReadInt32();
    }
  }
}
