/*
 * Writes and reads an IConversionDataListener as a single int id on a connection. On the server
 * side the id names a stub in the peer, and Decode resolves it to a proxy. On the client side a
 * local stub stands for the object, and Decode maps the id back to that stub's instance. Encode
 * and Decode take opposite branches on the same IsServer flag, so both ends must agree on which of
 * them is the server.
 */
using System;
using System.IO;
using Ixvera.Proglibs.Dus;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
  public static class ConversionDataListenerMarshaller
  {
    /// <summary>
    /// Four bytes, matching the single int id that Encode writes in either branch.
    /// </summary>
    public static int SizeOf(IConversionDataListener value)
    {
      return 4;
    }

    public static void Encode(BinaryWriter toSend, IConversionDataListener conversionDataListener,
      ConnectionHandler ch, IInterfaceBrokers brokers)
    {
      if( ch.IsServer ) {
        IProxy proxy = conversionDataListener as IProxy;

        toSend.Write(proxy.StubId);
        return;
      }

      IStub stub = ch.GetOrCreateStub(conversionDataListener, typeof(IConversionDataListener), ( key, id, handler ) => brokers.Colori.MakeConversionDataListenerStub( key, id, handler, brokers, conversionDataListener ));
      toSend.Write(stub.Id);
    }

    public static IConversionDataListener Decode(BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
    {
      IConversionDataListener returnValue = null;
      int stubId = data.ReadInt32();
      if( ch.IsServer ) {
        returnValue = ch.GetOrCreateProxy(stubId, ( id, handler ) => brokers.Colori.MakeConversionDataListenerProxy(id, handler, brokers) ) as IConversionDataListener;
      }
      else {
        IStub stub = ch.GetStub(stubId);
        returnValue = brokers.Colori.GetConversionDataListenerInstance(stub);
      }
      return returnValue;
    }
  }
}
