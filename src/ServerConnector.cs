using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using Ixvera.Proglibs.Ipc2;
using Ixvera.Proglibs.Dus;

namespace Ixvera.IFace.Colori
{
/// <summary> Entry point for connecting with the Colori interface.
/// 
/// </summary>
public class ServerConnector : Connector
{
    private const string CLIENT_VERSION = "12.0.0";

    /// <summary> Register a Server instance on the interface. This may only be done in the server process.
    /// 
    /// </summary>
    /// <param name="instance">The instance of Server to serve
    /// </param>
    public static void  RegisterServer(IServer instance)
    {
        // Without allowRemote, remote clients are not allowed to connect.
        RegisterServerUsingBrokers(instance, false, new InterfaceBrokers());
    }

    /// <summary> Register a Server instance on the interface. This may only be done in the server process.
    /// 
    /// </summary>
    /// <param name="instance">The instance of Server to serve
    /// </param>
    /// <param name="allowRemote">Allow remote clients to connect
    /// </param>
    public static void RegisterServer(IServer instance, bool allowRemote)
    {
        RegisterServerUsingBrokers(instance, allowRemote, new InterfaceBrokers());
    }

    /// <summary> Register a Server instance on the interface with a specified InterfaceBrokers object. This may only
    ///  be done in the server process.
    /// 
    /// </summary>
    /// <param name="instance">The instance of Server to serve</param>
    /// <param name="brokers"> The InterfaceBrokers object to be used
    /// </param>
    public static void RegisterServerUsingBrokers(IServer instance, IInterfaceBrokers brokers)
    {
        RegisterServerUsingBrokers(instance, false, brokers);
    }

    /// <summary> Register a Server instance on the interface with a specified InterfaceBrokers object. This may only
    ///  be done in the server process.
    /// 
    /// </summary>
    /// <param name="instance">The instance of Server to serve
    /// </param>
    /// <param name="allowRemote">Allow remote clients to connect
    /// </param>
    /// <param name="brokers"> The InterfaceBrokers object to be used
    /// </param>
    public static void RegisterServerUsingBrokers(IServer instance, bool allowRemote, IInterfaceBrokers brokers)
    {
        sInstance.SetProtocolChksum("C5DFEBE8D856142B4E6FCD26953F9551");
        // These names must match the exports list in ConnectUsingBrokers, so change both together.
        List<string> imports = new List<string>();
        imports.Add("colori");
        imports.Add("printqualitysettings");
        // The stub is built through brokers.Colori, so a derived InterfaceBroker also shapes the
        // top-level server stub.
        sInstance.RegisterServerImpl("COLORI", allowRemote, typeof(IServer), instance, delegate(object key, int id, ConnectionHandler ch)
        {
            return brokers.Colori.MakeServerStub(key, id, ch, brokers, instance);
        }, imports);
    }

    /// <summary> Unregister the Server instance on the interface. This may only be done in the server process. </summary>
    public static void UnregisterServer()
    {
        sInstance.UnregisterServerImpl();
    }

    /// <summary> Connect the client process to the server process. </summary>
    public static IServer Connect()
    {
        return ConnectUsingBrokers(null, new InterfaceBrokers());
    }

    /// <summary> Connect the client process to the server process running on the specified host. </summary>
    public static IServer Connect(string host)
    {
        return ConnectUsingBrokers(host, new InterfaceBrokers());
    }

    /// <summary> Connect the client process to the server process using a specified InterfaceBrokers object. </summary>
    public static IServer ConnectUsingBrokers(IInterfaceBrokers brokers)
    {
        return ConnectUsingBrokers(null, brokers);
    }

    /// <summary> Connect the client process to the server process using a specified InterfaceBrokers object. </summary>
    public static IServer ConnectUsingBrokers(string host, IInterfaceBrokers brokers)
    {
        List<string> exports = new List<string>();
        exports.Add("colori");
        exports.Add("printqualitysettings");
        ConnectionHandler ch = sInstance.ConnectImpl("COLORI", host, exports);
        // The request is 9 bytes: int 0, byte 0 and int 0 (4 + 1 + 4). The size must match the
        // three Encode calls below.
        ByteStream stream = ch.Allocate(9);
        IntMarshaller.Encode(stream.Writer, 0, ch);
        ByteMarshaller.Encode(stream.Writer, (byte) 0, ch);
        IntMarshaller.Encode(stream.Writer, (int)FunctionID.SERVER__CONNECT, ch);
        ByteStream status = ch.Send(stream, true);
        // The reply is read in a fixed order, first the server stub id and then the version
        // string.
        IServer returnValue = ServerMarshaller.Decode(status.Reader, ch, brokers);
        string version = StringMarshaller.Decode(status.Reader, ch);
        // The buffer is freed before the version check, so a mismatch still releases it.
        ch.Free(status);
        Dus.Assert(version == CLIENT_VERSION, string.Concat("Server version differs from client version (", version, " != ", CLIENT_VERSION, ")"), "DUS", "C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\IServer.cs", 111, "ConnectUsingBrokers");
        return returnValue;
    }

    /// <summary> Disconnect the connector from the server </summary>
    /// <param name="connectorProxy">The value obtained with Connect
    /// </param>
    public static void Disconnect(IServer connectorProxy)
    {
        // connectorProxy must be the ServerProxy that Connect returned. With anything else the as
        // cast yields null and the call throws.
        ConnectionHandler ch = (connectorProxy as ServerProxy).GetConnectionHandler();
        sInstance.DisconnectImpl(ch);
    }

    /// <summary>
    /// One connector is shared by every static method in this class for the whole AppDomain.
    /// </summary>
    private static ServerConnector sInstance = new ServerConnector();
}

/// <summary> Provide static methods for encoding and decoding a Server object.
/// 
/// </summary>
public static class ServerMarshaller
{
    public static int SizeOf(IServer value)
    {
        // Only the 4-byte stub id that Encode writes goes over the wire, never the object itself.
        return 4; // stubId
    }

    public static void Encode(BinaryWriter toSend, IServer server, ConnectionHandler ch, IInterfaceBrokers brokers)
    {
        if (ch.IsServer == false)
        {
            // On the client the object is a proxy, so it already holds the peer's stub id.
            IProxy iProxy = (server as IProxy);
            toSend.Write(iProxy.StubId);
        }
        else
        {
            // On the server a stub is got or made for the local object, and its id is sent.
            IStub stub = ch.GetOrCreateStub(server, typeof(IServer), delegate(object key, int id, ConnectionHandler handler)
            {
                return brokers.Colori.MakeServerStub(key, id, handler, brokers, server);
            });
            toSend.Write(stub.Id);
        }
    }

    public static IServer Decode(BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
    {
        IServer returnValue = null;
        // This reads the same 4-byte id that Encode writes.
        int stubId = data.ReadInt32();
        if (ch.IsServer == false)
        {
            // On the client the id names a remote stub, so it becomes a proxy.
            returnValue = ch.GetOrCreateProxy(stubId, delegate(int pstubId, ConnectionHandler handler)
            {
                return brokers.Colori.MakeServerProxy(pstubId, handler, brokers);
            }) as IServer;
        }
        else
        {
            // On the server the id was issued by this side, so it maps back to the local instance.
            IStub stub = ch.GetStub(stubId);
            returnValue = brokers.Colori.GetServerInstance(stub);
        }
        return returnValue;
    }
}
}
