/*
 * Encodes a GetColorValidationScenarioResultCode as an Int32 through BinaryWriter and decodes it
 * by casting an Int32 read from BinaryReader.
 */
namespace Ixvera.IFace.Colori {
  
  public static class GetColorValidationScenarioResultCodeMarshaller {
    /// <summary>
    /// Every value uses a fixed 4 bytes, the same as BinaryWriter.Write(int).
    /// </summary>
    public static int SizeOf(GetColorValidationScenarioResultCode value) {
      return 4;
    }
    
    public static void Encode(System.IO.BinaryWriter toSend, GetColorValidationScenarioResultCode value, Ixvera.Proglibs.Ipc2.ConnectionHandler ch)  {
      toSend.Write((int) value);
    }
    
    public static GetColorValidationScenarioResultCode Decode(System.IO.BinaryReader data, Ixvera.Proglibs.Ipc2.ConnectionHandler ch) {
      return (GetColorValidationScenarioResultCode) data.ReadInt32();
    }
  }
}
