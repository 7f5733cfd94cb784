/*
 * Turns an ICMSet reference into a single int stub id on the wire and back again. What that id
 * means depends on the side of the connection. A client writes the StubId of its proxy, while a
 * server finds or creates a stub for the object and writes that stub's id. Decode mirrors this: a
 * client turns the id into a proxy, and a server maps it back to the instance behind its stub.
 */
using System.IO;

namespace Ixvera.IFace.Colori
{
  public static class CMSetMarshaller
  {
    public static int SizeOf(Ixvera.IFace.Colori.ICMSet value)
    {
      // The size is fixed because only the id travels, never the contents of the set.
      return Ixvera.Proglibs.Ipc2.IntMarshaller.Size;
    }

    public static void Encode(BinaryWriter toSend, Ixvera.IFace.Colori.ICMSet cMSet, Ixvera.Proglibs.Ipc2.ConnectionHandler ch, Ixvera.IFace.Colori.IInterfaceBrokers brokers)
    {
      if (!ch.IsServer)
      {
        var proxy = cMSet as Ixvera.Proglibs.Ipc2.IProxy;
        toSend.Write(proxy.StubId);
      }
      else
      {
        // Created through the broker only if no stub exists yet for this object and interface
        // type, so sending the same object twice reuses one id.
        Proglibs.Ipc2.IStub stub = ch.GetOrCreateStub(cMSet, typeof(Colori.ICMSet),
          (key, id, handler) => { return brokers.Colori.MakeCMSetStub(key, id, handler, brokers, cMSet); });
        toSend.Write(stub.Id);
      }
    }

    public static Ixvera.IFace.Colori.ICMSet Decode(BinaryReader data, Ixvera.Proglibs.Ipc2.ConnectionHandler ch, Ixvera.IFace.Colori.IInterfaceBrokers brokers)
    {
      Ixvera.IFace.Colori.ICMSet retVal = null;
      int stubId = data.ReadInt32();
      if (!ch.IsServer)
      {
        retVal = ch.GetOrCreateProxy(stubId, (int id, Proglibs.Ipc2.ConnectionHandler handler) => { return brokers.Colori.MakeCMSetProxy(id, handler, brokers); }) as Ixvera.IFace.Colori.ICMSet;
      }
      else
      {
        Proglibs.Ipc2.IStub stub = ch.GetStub(stubId);
        retVal = brokers.Colori.GetCMSetInstance(stub);
      }

      return retVal;
    }

  }

}
