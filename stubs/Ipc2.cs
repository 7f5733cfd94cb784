// Stand-in for Ixvera.Proglibs.Ipc2, the IPC transport that src/ is built on: a small working transport
// over TCP with only the members that src/ calls. The port is read from the environment variable IPC2_PORT
// (default 47600); the server listens on the loopback address unless remote clients are allowed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Ixvera.Proglibs.Ipc2
{
    public delegate IStub StubFactory(object key, int id, ConnectionHandler ch);

    public delegate IProxy ProxyFactory(int stubId, ConnectionHandler ch);

    public static class IPCConstants
    {
        /// <summary>Stub id (4), module id (1) and function id (4).</summary>
        public const int ProxyHeaderSize = 9;
    }

    /// <summary>
    /// A message being written or read: little-endian, over a MemoryStream. One that is allocated has
    /// exactly the allocated size and must be written full.
    /// </summary>
    public class ByteStream
    {
        private readonly MemoryStream mStream;

        public ByteStream(int size) : this(new MemoryStream(new byte[size], true))
        {
        }

        public ByteStream(byte[] data) : this(new MemoryStream(data))
        {
        }

        private ByteStream(MemoryStream stream)
        {
            mStream = stream;
            Writer = new BinaryWriter(stream, Encoding.UTF8);
            Reader = new BinaryReader(stream, Encoding.UTF8);
        }

        public BinaryWriter Writer { get; }

        public BinaryReader Reader { get; }

        internal byte[] ToArray()
        {
            Dus.Dus.Assert(mStream.Position == mStream.Length, mStream.Length + " bytes allocated, " + mStream.Position + " written");
            return mStream.ToArray();
        }

        internal void Dispose()
        {
            mStream.Dispose();
        }
    }

    public interface IStub
    {
        int Id { get; }

        object Key { get; }

        ByteStream Receive(ByteStream data, ConnectionHandler ch);

        void IncreaseReferenceCount();

        int DecreaseReferenceCount(int amount);
    }

    public interface IProxy
    {
        int StubId { get; }

        void ReleaseReferences();

        void IncreaseReferenceCount();
    }

    /// <summary>
    /// One end of a connection. Frames are [int32 length][int32 request id][byte kind][payload]; a reader
    /// thread takes them in, runs each request on the thread pool and hands each reply to its waiting Send.
    /// </summary>
    public class ConnectionHandler
    {
        /// <summary>The stub id that stands for a null reference.</summary>
        private const int NullId = -1;
        private const byte KindRequest = 0;
        private const byte KindReply = 1;
        private const byte KindError = 2;

        private readonly TcpClient mClient;
        private readonly NetworkStream mStream;
        private readonly List<string> mModules;
        private readonly object mWriteLock = new object();
        private readonly Dictionary<int, TaskCompletionSource<Tuple<byte, byte[]>>> mPending = new Dictionary<int, TaskCompletionSource<Tuple<byte, byte[]>>>();
        private readonly Dictionary<int, IStub> mStubs = new Dictionary<int, IStub>();
        private readonly Dictionary<object, Dictionary<Type, IStub>> mStubsByKey = new Dictionary<object, Dictionary<Type, IStub>>(ReferenceEqualityComparer.Instance);
        private readonly Dictionary<int, WeakReference<IProxy>> mProxies = new Dictionary<int, WeakReference<IProxy>>();
        private int mNextStubId;
        private int mNextRequestId;
        private volatile bool mConnected = true;

        internal ConnectionHandler(TcpClient client, bool isServer, List<string> modules)
        {
            mClient = client;
            mClient.NoDelay = true;
            mStream = client.GetStream();
            IsServer = isServer;
            mModules = modules;
        }

        public bool IsServer { get; }

        public bool IsConnected
        {
            get { return mConnected; }
        }

        /// <summary>Raised when the connection closes, so that the connector lets go of it.</summary>
        internal event Action<ConnectionHandler> Closed;

        internal void Start()
        {
            Thread reader = new Thread(ReadLoop);
            reader.IsBackground = true;
            reader.Start();
        }

        public ByteStream Allocate(int size)
        {
            return new ByteStream(size);
        }

        public void Free(ByteStream stream)
        {
            if (stream != null)
            {
                stream.Dispose();
            }
        }

        /// <summary>The position of the name in this end's module list, without regard to case.</summary>
        public byte GetModuleId(string name)
        {
            int index = mModules.FindIndex(m => string.Equals(m, name, StringComparison.OrdinalIgnoreCase));
            Dus.Dus.Assert(index >= 0, "Unknown module: " + name);
            return (byte)index;
        }

        /// <summary>
        /// Sends the request and returns the reply with its Reader at the first byte, or null when the
        /// connection is lost. A request that failed on the other side throws with its message. Every call
        /// waits for its reply, whatever waitForReply says.
        /// </summary>
        public ByteStream Send(ByteStream request, bool waitForReply)
        {
            byte[] payload = request.ToArray();
            Free(request);
            int requestId = Interlocked.Increment(ref mNextRequestId);
            TaskCompletionSource<Tuple<byte, byte[]>> pending = new TaskCompletionSource<Tuple<byte, byte[]>>(TaskCreationOptions.RunContinuationsAsynchronously);
            lock (mPending)
            {
                if (!mConnected)
                {
                    return null;
                }
                mPending[requestId] = pending;
            }
            if (!WriteFrame(requestId, KindRequest, payload))
            {
                return null;
            }
            Tuple<byte, byte[]> reply = pending.Task.Result;
            if (reply == null)
            {
                return null;
            }
            if (reply.Item1 == KindError)
            {
                throw new InvalidOperationException(Encoding.UTF8.GetString(reply.Item2));
            }
            return new ByteStream(reply.Item2);
        }

        /// <summary>
        /// One stub per object and type on this connection; handing it out again raises its count. A null
        /// object gets a stub that is not kept, whose id stands for null.
        /// </summary>
        public IStub GetOrCreateStub(object key, Type type, StubFactory factory)
        {
            if (key == null)
            {
                return factory(null, NullId, this);
            }
            lock (mStubs)
            {
                Dictionary<Type, IStub> byType;
                if (!mStubsByKey.TryGetValue(key, out byType))
                {
                    byType = new Dictionary<Type, IStub>();
                    mStubsByKey[key] = byType;
                }
                IStub stub;
                if (byType.TryGetValue(type, out stub))
                {
                    stub.IncreaseReferenceCount();
                    return stub;
                }
                stub = factory(key, mNextStubId++, this);
                byType[type] = stub;
                mStubs[stub.Id] = stub;
                return stub;
            }
        }

        /// <summary>
        /// One proxy per stub id, held weakly so that a dropped proxy is collected and its finalizer releases
        /// the stub; handing it out again raises its count under the lock that RemoveProxy takes, so a proxy
        /// that has removed itself gains no more. The id that stands for null gives null.
        /// </summary>
        public IProxy GetOrCreateProxy(int stubId, ProxyFactory factory)
        {
            if (stubId == NullId)
            {
                return null;
            }
            lock (mProxies)
            {
                WeakReference<IProxy> reference;
                IProxy proxy;
                if (mProxies.TryGetValue(stubId, out reference) && reference.TryGetTarget(out proxy))
                {
                    proxy.IncreaseReferenceCount();
                    return proxy;
                }
                proxy = factory(stubId, this);
                mProxies[stubId] = new WeakReference<IProxy>(proxy);
                return proxy;
            }
        }

        public IStub GetStub(int id)
        {
            lock (mStubs)
            {
                IStub stub;
                mStubs.TryGetValue(id, out stub);
                return stub;
            }
        }

        public void RemoveProxy(int stubId)
        {
            lock (mProxies)
            {
                mProxies.Remove(stubId);
            }
        }

        /// <summary>Lowers the stub's count and drops the stub at zero, and its object once it has no stub.</summary>
        public void DecreaseStubReferenceCount(IStub stub, int amount, Type type)
        {
            lock (mStubs)
            {
                if (stub.DecreaseReferenceCount(amount) == 0)
                {
                    mStubs.Remove(stub.Id);
                    mStubsByKey[stub.Key].Remove(type);
                    if (mStubsByKey[stub.Key].Count == 0)
                    {
                        mStubsByKey.Remove(stub.Key);
                    }
                }
            }
        }

        internal void Close()
        {
            List<TaskCompletionSource<Tuple<byte, byte[]>>> waiting;
            lock (mPending)
            {
                mConnected = false;
                waiting = new List<TaskCompletionSource<Tuple<byte, byte[]>>>(mPending.Values);
                mPending.Clear();
            }
            mClient.Close();
            foreach (TaskCompletionSource<Tuple<byte, byte[]>> pending in waiting)
            {
                pending.TrySetResult(null);
            }
            Closed?.Invoke(this);
        }

        private bool WriteFrame(int requestId, byte kind, byte[] payload)
        {
            byte[] frame = new byte[9 + payload.Length];
            BitConverter.TryWriteBytes(new Span<byte>(frame, 0, 4), payload.Length);
            BitConverter.TryWriteBytes(new Span<byte>(frame, 4, 4), requestId);
            frame[8] = kind;
            payload.CopyTo(frame, 9);
            try
            {
                lock (mWriteLock)
                {
                    mStream.Write(frame, 0, frame.Length);
                }
                return true;
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is InvalidOperationException)
            {
                Close();
                return false;
            }
        }

        private void ReadLoop()
        {
            try
            {
                byte[] header = new byte[9];
                while (true)
                {
                    mStream.ReadExactly(header, 0, 9);
                    byte[] payload = new byte[BitConverter.ToInt32(header, 0)];
                    mStream.ReadExactly(payload, 0, payload.Length);
                    int requestId = BitConverter.ToInt32(header, 4);
                    byte kind = header[8];
                    if (kind == KindRequest)
                    {
                        ThreadPool.QueueUserWorkItem(_ => Serve(requestId, payload));
                        continue;
                    }
                    TaskCompletionSource<Tuple<byte, byte[]>> pending;
                    lock (mPending)
                    {
                        if (mPending.Remove(requestId, out pending))
                        {
                            pending.TrySetResult(Tuple.Create(kind, payload));
                        }
                    }
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is EndOfStreamException)
            {
                Close();
            }
        }

        /// <summary>Runs one request on its stub; an exception goes back to the caller with its message.</summary>
        private void Serve(int requestId, byte[] request)
        {
            byte kind = KindReply;
            byte[] result;
            try
            {
                ByteStream data = new ByteStream(request);
                int stubId = data.Reader.ReadInt32();
                IStub stub = GetStub(stubId);
                Dus.Dus.Assert(stub != null, "Unknown stub id: " + stubId);
                ByteStream reply = stub.Receive(data, this);
                result = reply == null ? new byte[0] : reply.ToArray();
                Free(reply);
            }
            catch (Exception e)
            {
                kind = KindError;
                result = Encoding.UTF8.GetBytes(e.Message);
            }
            WriteFrame(requestId, kind, result);
        }
    }

    /// <summary>Serves one registered instance and connects to servers; one instance per process.</summary>
    public class Connector
    {
        private readonly List<ConnectionHandler> mServed = new List<ConnectionHandler>();
        private TcpListener mListener;
        /// <summary>Both ends of the stand-in are built from one source, so no checksum is compared.</summary>
        public void SetProtocolChksum(string chksum)
        {
        }

        /// <summary>Listens for clients; each connection gets a handler whose stub 0 is the registered instance.</summary>
        public void RegisterServerImpl(string module, bool allowRemote, Type type, object instance, StubFactory factory, List<string> imports)
        {
            TcpListener listener = new TcpListener(allowRemote ? IPAddress.Any : IPAddress.Loopback, Port());
            listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            listener.Start();
            mListener = listener;
            Thread acceptor = new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        Serve(listener.AcceptTcpClient(), type, instance, factory, imports);
                    }
                }
                catch (Exception e) when (e is SocketException || e is InvalidOperationException || e is ObjectDisposedException)
                {
                    // The listener was stopped, also before this thread first waited on it.
                }
            });
            acceptor.IsBackground = true;
            acceptor.Start();
        }

        public void UnregisterServerImpl()
        {
            mListener.Stop();
            lock (mServed)
            {
                foreach (ConnectionHandler ch in mServed.ToArray())
                {
                    ch.Close();
                }
            }
        }

        /// <summary>
        /// Gives an accepted client a handler whose stub 0 is the registered instance. It is a method of its
        /// own so that no frame of the acceptor keeps a handler that has closed.
        /// </summary>
        private void Serve(TcpClient client, Type type, object instance, StubFactory factory, List<string> imports)
        {
            ConnectionHandler ch = new ConnectionHandler(client, true, imports);
            ch.GetOrCreateStub(instance, type, factory);
            ch.Closed += Forget;
            lock (mServed)
            {
                mServed.Add(ch);
            }
            ch.Start();
        }

        /// <summary>A served connection that closed leaves the list, and with it its stubs and their objects.</summary>
        private void Forget(ConnectionHandler ch)
        {
            lock (mServed)
            {
                mServed.Remove(ch);
            }
        }

        /// <summary>Connects to the server on host, or on this machine when host is null.</summary>
        public ConnectionHandler ConnectImpl(string module, string host, List<string> exports)
        {
            TcpClient client = new TcpClient();
            if (host == null)
            {
                client.Connect(IPAddress.Loopback, Port());
            }
            else
            {
                client.Connect(host, Port());
            }
            ConnectionHandler ch = new ConnectionHandler(client, false, exports);
            ch.Start();
            return ch;
        }

        public void DisconnectImpl(ConnectionHandler ch)
        {
            ch.Close();
        }

        private static int Port()
        {
            string port = Environment.GetEnvironmentVariable("IPC2_PORT");
            return string.IsNullOrEmpty(port) ? 47600 : int.Parse(port);
        }
    }

    /// <summary>Four bytes, little-endian, as src/IntMarshaller.cs writes them.</summary>
    public static class IntMarshaller
    {
        public const int Size = 4;

        public static int SizeOf(int value) { return Size; }
        public static void Encode(BinaryWriter toSend, int value, ConnectionHandler ch) { toSend.Write(value); }
        public static int Decode(BinaryReader data, ConnectionHandler ch) { return data.ReadInt32(); }
    }

    public static class ByteMarshaller
    {
        public const int Size = 1;

        public static int SizeOf(byte value) { return Size; }
        public static void Encode(BinaryWriter toSend, byte value, ConnectionHandler ch) { toSend.Write(value); }
        public static byte Decode(BinaryReader data, ConnectionHandler ch) { return data.ReadByte(); }
    }

    public static class BoolMarshaller
    {
        public static int SizeOf(bool value) { return 1; }
        public static void Encode(BinaryWriter toSend, bool value, ConnectionHandler ch) { toSend.Write(value); }
        public static bool Decode(BinaryReader data, ConnectionHandler ch) { return data.ReadBoolean(); }
    }

    /// <summary>An Int32 byte count, then the UTF-8 bytes, as src/StringMarshaller.cs writes them.</summary>
    public static class StringMarshaller
    {
        public static int SizeOf(string value) { return 4 + Encoding.UTF8.GetByteCount(value); }

        public static void Encode(BinaryWriter toSend, string value, ConnectionHandler ch)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(value);
            toSend.Write(bytes.Length);
            toSend.Write(bytes);
        }

        public static string Decode(BinaryReader data, ConnectionHandler ch)
        {
            return Encoding.UTF8.GetString(data.ReadBytes(data.ReadInt32()));
        }
    }
}
