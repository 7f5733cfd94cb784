/*
 * Marshals a ColorValidationType as a plain 4-byte integer; Encode and Decode must use the same
 * Int32 width to stay aligned.
 */
namespace Ixvera.IFace.Colori {
  
  public static class ColorValidationTypeMarshaller {
    public static int SizeOf(ColorValidationType value) {
      return 4;
    }
    
    /// <summary>
    /// The cast to int determines the value written.
    /// </summary>
    public static void Encode(System.IO.BinaryWriter toSend, ColorValidationType value, Ixvera.Proglibs.Ipc2.ConnectionHandler ch)  {
      toSend.Write((int) value);
    }
    
    public static ColorValidationType Decode(System.IO.BinaryReader data, Ixvera.Proglibs.Ipc2.ConnectionHandler ch) {
      return (ColorValidationType) data.ReadInt32();
    }
  }
}
