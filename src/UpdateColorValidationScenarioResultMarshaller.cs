/*
 * Marshals an UpdateColorValidationScenarioResult as its Int32 value: Encode writes 4 bytes,
 * Decode reads 4 and casts, and SizeOf returns 4.
 */
namespace Ixvera.IFace.Colori {
  
  public static class UpdateColorValidationScenarioResultMarshaller {
    public static int SizeOf(UpdateColorValidationScenarioResult value) {
      return 4;
    }
    
    public static void Encode(System.IO.BinaryWriter toSend, UpdateColorValidationScenarioResult value, Ixvera.Proglibs.Ipc2.ConnectionHandler ch)  {
      toSend.Write((int) value);
    }
    
    /// <summary>
    /// Reading consumes exactly the 4 bytes that Encode wrote.
    /// </summary>
    public static UpdateColorValidationScenarioResult Decode(System.IO.BinaryReader data, Ixvera.Proglibs.Ipc2.ConnectionHandler ch) {
      return (UpdateColorValidationScenarioResult) data.ReadInt32();
    }
  }
}
