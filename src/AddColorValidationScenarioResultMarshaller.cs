/*
 * Converts an AddColorValidationScenarioResult enum value to and from its 4-byte wire form. Encode
 * writes it as an Int32, Decode reads one back, and SizeOf reports those 4 bytes.
 */
namespace Ixvera.IFace.Colori {
  
  public static class AddColorValidationScenarioResultMarshaller {
    public static int SizeOf(AddColorValidationScenarioResult value) {
      return 4;
    }
    
    public static void Encode(System.IO.BinaryWriter toSend, AddColorValidationScenarioResult value, Ixvera.Proglibs.Ipc2.ConnectionHandler ch)  {
      toSend.Write((int) value);
    }
    
    public static AddColorValidationScenarioResult Decode(System.IO.BinaryReader data, Ixvera.Proglibs.Ipc2.ConnectionHandler ch) {
      return (AddColorValidationScenarioResult) data.ReadInt32();
    }
  }
}
