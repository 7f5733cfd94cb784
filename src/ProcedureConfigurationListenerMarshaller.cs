/*
 * Sends an IProcedureConfigurationListener across the connection as a single int id and rebuilds
 * it on arrival. When the handler is the server, the outgoing value is cast to IProxy and its
 * StubId is written. An incoming id yields a proxy from GetOrCreateProxy. Otherwise the listener
 * is registered as a stub keyed on the object itself and the stub's id is written. A received id
 * is resolved back to the stub's instance, so callers on that side get their own object back.
 */
using System.IO;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    public static class ProcedureConfigurationListenerMarshaller
    {
        public static int SizeOf(IProcedureConfigurationListener value)
        {
            // One int id is all that goes on the wire, whichever side encodes.
            return 4;
        }

        public static void Encode(BinaryWriter toSend, IProcedureConfigurationListener procedureConfigurationListener, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            if (ch.IsServer)
            {
                IProxy proxy = procedureConfigurationListener as IProxy;
                toSend.Write(proxy.StubId);
            }
            else
            {
                IStub stub = ch.GetOrCreateStub(procedureConfigurationListener, typeof(IProcedureConfigurationListener), (object key, int id, ConnectionHandler handler) =>
                    {
                        return brokers.Colori.MakeProcedureConfigurationListenerStub(key, id, handler, brokers, procedureConfigurationListener);
                    });
                toSend.Write(stub.Id);
            }
        }

        public static IProcedureConfigurationListener Decode(BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
        {
            IProcedureConfigurationListener procedureConfigurationListener = null;
            int id = data.ReadInt32();
            if (ch.IsServer)
            {
                procedureConfigurationListener = ch.GetOrCreateProxy(id, (int stubId, ConnectionHandler handler) =>
                {
                    return brokers.Colori.MakeProcedureConfigurationListenerProxy(stubId, handler, brokers);
                }) as IProcedureConfigurationListener;
            }
            else
            {
                // The id was written by this side's Encode, so it names an existing stub rather
                // than a new one.
                IStub stub = ch.GetStub(id);
                procedureConfigurationListener = brokers.Colori.GetProcedureConfigurationListenerInstance(stub);
            }

            return procedureConfigurationListener;
        }
    }
}
