/*
 * Serializes a list of FilePath values as a 4-byte count followed by each item in list order, with
 * every item handled by FilePathMarshaller.
 */
namespace Ixvera.IFace.Colori {
  using System.Collections.Generic;
  
  public static class FilePathsMarshaller {
    public static int SizeOf(List<FilePath> value) {
      // The 4 bytes are the count prefix; for example, paths of 10 and 12 bytes give a total of
      // 26.
      int size = 4;
      foreach (FilePath item in value) {
        size += FilePathMarshaller.SizeOf(item);
      }
      return size;
    }
    
    public static void Encode(System.IO.BinaryWriter toSend, List<FilePath> filePaths, Ixvera.Proglibs.Ipc2.ConnectionHandler ch, IInterfaceBrokers brokers)  {
      // Iterating a copy means the written count and items come from the same snapshot.
      List<FilePath> o = new List<FilePath>(filePaths);
      int length = o.Count;
      toSend.Write(length);
      foreach (FilePath i in o) {
        FilePathMarshaller.Encode(toSend, i, ch, brokers);
      }
    }
    
    public static List<FilePath> Decode(System.IO.BinaryReader data, Ixvera.Proglibs.Ipc2.ConnectionHandler ch, IInterfaceBrokers brokers) {
      int length = data.ReadInt32();
      // A negative count is rejected, while a zero count yields an empty list.
      if (length < 0) {
        throw new System.IO.InvalidDataException("Invalid file path count: " + length);
      }
      List<FilePath> l = new List<FilePath>();
      for (int i = 0; i < length; ++i) {
        l.Add(FilePathMarshaller.Decode(data, ch, brokers));
      }
      return l;
    }
  }
}
