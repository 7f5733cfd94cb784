using System;

namespace Ixvera.IFace.Colori
{
  internal class SpotcolorLibraryProxy : ISpotcolorLibrary, Ixvera.Proglibs.Ipc2.IProxy
  {
    /// <summary>
    /// Set once under the lock, so the release message goes out at most once, whether from the
    /// finalizer or from a direct call.
    /// </summary>
    private bool mDisposed = false;
    private Proglibs.Ipc2.ConnectionHandler mConnectionHandler;
    /// <summary>
    /// Starts at one for the reference that created the proxy. The whole count is sent in one
    /// message, so the peer stub can drop all of it at once.
    /// </summary>
    private int mReferenceCount = 1;
    private readonly IInterfaceBrokers mBrokers;
    /// <summary>
    /// Looked up once for "colori"; every message carries it right after the stub id.
    /// </summary>
    private byte mModuleId;

    internal SpotcolorLibraryProxy(int stubId, Ixvera.Proglibs.Ipc2.ConnectionHandler connectionHandler, IInterfaceBrokers brokers)
    {
      StubId = stubId;
      mConnectionHandler = connectionHandler;
      mBrokers = brokers;
      mModuleId = mConnectionHandler.GetModuleId("colori");
    }

    public int StubId { get; }

    ~SpotcolorLibraryProxy()
    {
      // Any exception is caught and dropped, because an exception escaping a finalizer ends the
      // process.
      try
      {
        if (!mDisposed)
        {
          // Run on the thread pool, so the finalizer thread never waits for the peer's reply.
          System.Threading.Tasks.Task.Run(ReleaseReferences);
        }
      }
      catch (System.Exception)
      {
      }
    }

    public void ReleaseReferences()
    {
      lock (this)
      {
        // Checked and set under the lock, so a second call, including one queued by the finalizer,
        // returns at once.
        if (mDisposed) return;
        mDisposed = true;
      }
      // Before the count is read: the handler raises a reused proxy's count under its own lock,
      // which RemoveProxy takes, so no reference joins the count after it is sent.
      mConnectionHandler.RemoveProxy(StubId);
      // With no connection nothing can be sent, but the proxy is still removed locally above.
      if (mConnectionHandler.IsConnected)
      {
        // Three ints and one byte: stub id, module id, function id and the count, matching the
        // four writes below.
        Ixvera.Proglibs.Ipc2.ByteStream toSend = mConnectionHandler.Allocate(Ixvera.Proglibs.Ipc2.IntMarshaller.Size + Ixvera.Proglibs.Ipc2.ByteMarshaller.Size + Ixvera.Proglibs.Ipc2.IntMarshaller.Size + Ixvera.Proglibs.Ipc2.IntMarshaller.Size);
        Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(toSend.Writer, StubId, mConnectionHandler);
        Ixvera.Proglibs.Ipc2.ByteMarshaller.Encode(toSend.Writer, mModuleId, mConnectionHandler);
        Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(toSend.Writer, (int)FunctionID.SPOTCOLORLIBRARY__REMOVE_REF, mConnectionHandler);
        Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(toSend.Writer, mReferenceCount, mConnectionHandler);
        // The peer answers with an empty buffer, so the reply is freed without being read.
        Ixvera.Proglibs.Ipc2.ByteStream recieved = mConnectionHandler.Send(toSend, true);
        mConnectionHandler.Free(recieved);
      }
    }

    public void IncreaseReferenceCount()
    {
      // The same monitor as the disposed flag, so a raise cannot interleave with the flag being
      // set.
      lock (this)
      {
        ++mReferenceCount;
      }
    }

    #region Functions
    public string GetName()
    {
      // Header only: stub id, module id and function id, since this call takes no arguments.
      int sizeOfMessage = Ixvera.Proglibs.Ipc2.IntMarshaller.Size + Ixvera.Proglibs.Ipc2.ByteMarshaller.Size + Ixvera.Proglibs.Ipc2.IntMarshaller.Size;
      Ixvera.Proglibs.Ipc2.ByteStream toSend = mConnectionHandler.Allocate(sizeOfMessage);
      Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(toSend.Writer, StubId, mConnectionHandler);
      Ixvera.Proglibs.Ipc2.ByteMarshaller.Encode(toSend.Writer, mModuleId, mConnectionHandler);
      Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(toSend.Writer, (int)FunctionID.SPOTCOLORLIBRARY_GET_NAME, mConnectionHandler);
      Ixvera.Proglibs.Ipc2.ByteStream received = mConnectionHandler.Send(toSend, true);
      // A null reply means no answer came back, and there would be nothing to decode the return
      // value from.
      Ixvera.Proglibs.Dus.Dus.Assert(received != null, "The connection was lost unexpectedly during method call but 'SpotcolorLibrary.GetName' has a return value or out params!");
      string retVal = Ixvera.Proglibs.Ipc2.StringMarshaller.Decode(received.Reader, mConnectionHandler);
      mConnectionHandler.Free(received);
      // Keeps the proxy reachable until the reply is decoded, so the finalizer cannot queue the
      // release message while the call is still in flight.
      System.GC.KeepAlive(this);
      return retVal;
    }

    public bool SetName(System.String newName)
    {
      int sizeOfMessage = Ixvera.Proglibs.Ipc2.IntMarshaller.Size + Ixvera.Proglibs.Ipc2.ByteMarshaller.Size + Ixvera.Proglibs.Ipc2.IntMarshaller.Size;
      // The argument's encoded size is added before allocation, so the buffer fits the header plus
      // the string.
      sizeOfMessage += Ixvera.Proglibs.Ipc2.StringMarshaller.SizeOf(newName);
      Ixvera.Proglibs.Ipc2.ByteStream toSend = mConnectionHandler.Allocate(sizeOfMessage);
      Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(toSend.Writer, StubId, mConnectionHandler);
      Ixvera.Proglibs.Ipc2.ByteMarshaller.Encode(toSend.Writer, mModuleId, mConnectionHandler);
      Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(toSend.Writer, (int)FunctionID.SPOTCOLORLIBRARY_SET_NAME, mConnectionHandler);
      // Written after the header, in the order the stub reads it back.
      Ixvera.Proglibs.Ipc2.StringMarshaller.Encode(toSend.Writer, newName, mConnectionHandler);
      Ixvera.Proglibs.Ipc2.ByteStream received = mConnectionHandler.Send(toSend, true);
      Ixvera.Proglibs.Dus.Dus.Assert(received != null, "The connection was lost unexpectedly during method call but 'SpotcolorLibrary.SetName' has a return value or out params!");
      // The reply holds only the bool the stub encoded.
      bool retVal = Ixvera.Proglibs.Ipc2.BoolMarshaller.Decode(received.Reader, mConnectionHandler);
      mConnectionHandler.Free(received);
      System.GC.KeepAlive(this);
      return retVal;
    }

    public string GetDescription()
    {
      int sizeOfMessage = Ixvera.Proglibs.Ipc2.IntMarshaller.Size + Ixvera.Proglibs.Ipc2.ByteMarshaller.Size + Ixvera.Proglibs.Ipc2.IntMarshaller.Size;
      Ixvera.Proglibs.Ipc2.ByteStream toSend = mConnectionHandler.Allocate(sizeOfMessage);
      Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(toSend.Writer, StubId, mConnectionHandler);
      Ixvera.Proglibs.Ipc2.ByteMarshaller.Encode(toSend.Writer, mModuleId, mConnectionHandler);
      Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(toSend.Writer, (int)FunctionID.SPOTCOLORLIBRARY_GET_DESCRIPTION, mConnectionHandler);
      Ixvera.Proglibs.Ipc2.ByteStream received = mConnectionHandler.Send(toSend, true);
      Ixvera.Proglibs.Dus.Dus.Assert(received != null, "The connection was lost unexpectedly during method call but 'SpotcolorLibrary.GetDescription' has a return value or out params!");
      string retVal = Ixvera.Proglibs.Ipc2.StringMarshaller.Decode(received.Reader, mConnectionHandler);
      mConnectionHandler.Free(received);
      System.GC.KeepAlive(this);
      return retVal;
    }

    /// <summary>
    /// Same layout as SetName; the string reaches the stub as the description argument.
    /// </summary>
    public bool SetDescription(System.String newName)
    {
      int sizeOfMessage = Ixvera.Proglibs.Ipc2.IntMarshaller.Size + Ixvera.Proglibs.Ipc2.ByteMarshaller.Size + Ixvera.Proglibs.Ipc2.IntMarshaller.Size;
      sizeOfMessage += Ixvera.Proglibs.Ipc2.StringMarshaller.SizeOf(newName);
      Ixvera.Proglibs.Ipc2.ByteStream toSend = mConnectionHandler.Allocate(sizeOfMessage);
      Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(toSend.Writer, StubId, mConnectionHandler);
      Ixvera.Proglibs.Ipc2.ByteMarshaller.Encode(toSend.Writer, mModuleId, mConnectionHandler);
      Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(toSend.Writer, (int)FunctionID.SPOTCOLORLIBRARY_SET_DESCRIPTION, mConnectionHandler);
      Ixvera.Proglibs.Ipc2.StringMarshaller.Encode(toSend.Writer, newName, mConnectionHandler);
      Ixvera.Proglibs.Ipc2.ByteStream received = mConnectionHandler.Send(toSend, true);
      Ixvera.Proglibs.Dus.Dus.Assert(received != null, "The connection was lost unexpectedly during method call but 'SpotcolorLibrary.SetDescription' has a return value or out params!");
      bool retVal = Ixvera.Proglibs.Ipc2.BoolMarshaller.Decode(received.Reader, mConnectionHandler);
      mConnectionHandler.Free(received);
      System.GC.KeepAlive(this);
      return retVal;
    }

    public SpotcolorLibraryType GetLibraryType()
    {
      int sizeOfMessage = Ixvera.Proglibs.Ipc2.IntMarshaller.Size + Ixvera.Proglibs.Ipc2.ByteMarshaller.Size + Ixvera.Proglibs.Ipc2.IntMarshaller.Size;
      Ixvera.Proglibs.Ipc2.ByteStream toSend = mConnectionHandler.Allocate(sizeOfMessage);
      Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(toSend.Writer, StubId, mConnectionHandler);
      Ixvera.Proglibs.Ipc2.ByteMarshaller.Encode(toSend.Writer, mModuleId, mConnectionHandler);
      Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(toSend.Writer, (int)FunctionID.SPOTCOLORLIBRARY_GET_LIBRARY_TYPE, mConnectionHandler);
      Ixvera.Proglibs.Ipc2.ByteStream received = mConnectionHandler.Send(toSend, true);
      Ixvera.Proglibs.Dus.Dus.Assert(received != null, "The connection was lost unexpectedly during method call but 'SpotcolorLibrary.GetLibraryType' has a return value or out params!");
      // The enum is decoded with its own marshaller, matching how the stub encodes it.
      Ixvera.IFace.Colori.SpotcolorLibraryType retVal = Ixvera.IFace.Colori.SpotcolorLibraryTypeMarshaller.Decode(received.Reader, mConnectionHandler);
      mConnectionHandler.Free(received);
      System.GC.KeepAlive(this);
      return retVal;
    }

    #endregion
  }
}
