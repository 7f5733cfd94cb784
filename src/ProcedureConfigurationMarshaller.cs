/*
 * Turns an IProcedureConfiguration reference into a four-byte stub id on the wire and back. The
 * server side registers or looks up stubs for its objects, while the client side sends and
 * receives the ids of proxies. Encode and Decode must agree on this single Int32.
 */
namespace Ixvera.IFace.Colori {
    public static class ProcedureConfigurationMarshaller {
        /// <summary>
        /// Fixed at 4 whatever the value, matching the single Int32 that Decode reads.
        /// </summary>
        public static int SizeOf(IProcedureConfiguration value) {
            return 4;
        }

        public static void Encode(System.IO.BinaryWriter toSend, IProcedureConfiguration procedureConfiguration, Ixvera.Proglibs.Ipc2.ConnectionHandler ch, IInterfaceBrokers brokers) {
            if (ch.IsServer) {
                var stub = ch.GetOrCreateStub(procedureConfiguration, typeof(IProcedureConfiguration), (key, id, handler) => {
                    return brokers.Colori.MakeProcedureConfigurationStub(key, id, handler, brokers, procedureConfiguration);
                });
                toSend.Write(stub.Id);
            } else {
                // On the client, the value is sent as the id of the stub it stands for, read
                // through IProxy.
                var obj = procedureConfiguration as Ixvera.Proglibs.Ipc2.IProxy;
                toSend.Write(obj.StubId);
            }
        }

        public static IProcedureConfiguration Decode(System.IO.BinaryReader data, Ixvera.Proglibs.Ipc2.ConnectionHandler ch, IInterfaceBrokers brokers) {
            var stubid = data.ReadInt32();
            IProcedureConfiguration proxy = null;
            if (ch.IsServer) {
                // The server gets back ids of its own stubs, so it looks one up instead of
                // creating it, then maps it to the instance.
                var stub = ch.GetStub(stubid);
                proxy = brokers.Colori.GetProcedureConfigurationInstance(stub);
            }
            else {
                // The client reuses an existing proxy for this id, or builds one through the
                // broker.
                proxy = ch.GetOrCreateProxy(stubid, (stubId, handler) => {
                    return brokers.Colori.MakeProcedureConfigurationProxy(stubId, handler, brokers);
                }) as IProcedureConfiguration;
            }
            return proxy;
        }
    }
}
