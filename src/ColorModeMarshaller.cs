/*
 * Sends an IColorMode across the connection as an int stub id and rebuilds it on arrival. The
 * server side writes the id of a stub it gets or creates for the object, and decodes ids back to
 * stub instances. The client side writes its proxy's stub id and decodes ids into proxies.
 */
namespace Ixvera.IFace.Colori
{
  using Ixvera.IFace.Printqualitysettings;
  using Ixvera.Proglibs.Ipc2;

  public static class ColorModeMarshaller
  {
    public static int SizeOf(IColorMode value)
    {
      // Matches the single int id that Encode writes.
      return 4;
    }

    public static void Encode(System.IO.BinaryWriter toSend,
      IColorMode colorMode, ConnectionHandler ch, IInterfaceBrokers brokers)
    {
      if (ch.IsServer)
      {
        IStub stub =  ch.GetOrCreateStub(colorMode, typeof(IColorMode), (key, id, handler) => brokers.Colori.MakeColorModeStub(key, id, handler, brokers, colorMode));
        toSend.Write(stub.Id);
      } else
      {
        IProxy proxy = colorMode as IProxy;
        toSend.Write(proxy.StubId);
      }
    }

    public static IColorMode Decode(System.IO.BinaryReader data,
      ConnectionHandler ch, IInterfaceBrokers brokers)
    {
      IColorMode result = null;
      int id = data.ReadInt32();
      if (!ch.IsServer)
      {
        result = ch.GetOrCreateProxy(id, (stubId, handler) => brokers.Colori.MakeColorModeProxy(stubId, handler, brokers)) as IColorMode;
      } else
      {
        IStub stub =  ch.GetStub(id);
        result = brokers.Colori.GetColorModeInstance(stub);
      }
      return result;
    }
  }
}
