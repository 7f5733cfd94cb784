using System;
using System.Collections.Generic;
using Ixvera.Proglibs.Dus;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
  /// <summary>
  /// StubId is the only link to the remote object, so two proxies with the same StubId and handler
  /// reach the same stub.
  /// </summary>
  internal class SpotcolorProxy : ISpotcolor, IProxy
  {
    /// <summary>
    /// The module id is looked up once here and reused in the header of every request this proxy
    /// sends.
    /// </summary>
    internal SpotcolorProxy( int stubId, ConnectionHandler connectionHandler, IInterfaceBrokers brokers )
    {
      StubId = stubId;
      mConnectionHandler = connectionHandler;
      mBrokers = brokers;
      mModuleId = mConnectionHandler.GetModuleId( "colori" );
    }

    /// <summary>
    /// Exceptions are swallowed because an exception escaping a finalizer ends the process. The
    /// mDisposed check skips the queued release when ReleaseReferences already ran.
    /// </summary>
    ~SpotcolorProxy()
    {
      try {
        if( !mDisposed ) {
          // Run on the thread pool, so the finalizer thread never waits for the peer's reply.
          System.Threading.Tasks.Task.Run( ReleaseReferences );
        }
      } catch( Exception ) {
        return;
      }
    }

    /// <summary>
    /// Sends the release at most once per proxy. Explicit callers and the finalizer's queued task
    /// can race, and the lock makes only the first of them get past the flag.
    /// </summary>
    public void ReleaseReferences()
    {
      lock(this) {
        // Setting the flag inside the lock means a second caller returns here and never sends the
        // count twice.
        if( mDisposed ) return;
        mDisposed = true;
      }
      // Unregisters the proxy even when disconnected, so the handler keeps no entry for a released
      // stub id.
      // Before the count is read: the handler raises a reused proxy's count under its own lock,
      // which RemoveProxy takes, so no reference joins the count after it is sent.
      mConnectionHandler.RemoveProxy( StubId );
      // When the connection is gone no release message is sent, but the proxy is still removed
      // from the handler above.
      if( mConnectionHandler.IsConnected ) {
        // 13 is the 9-byte request header plus the 4-byte count that follows it.
        ByteStream sendStream = mConnectionHandler.Allocate(13);

    IntMarshaller.Encode(sendStream.Writer, StubId, mConnectionHandler);
    ByteMarshaller.Encode(sendStream.Writer, mModuleId, mConnectionHandler);
    // The count is sent as one amount, so a proxy that was reused twice (count 3) releases all
    // three references in a single round trip.
    IntMarshaller.Encode(sendStream.Writer, (int)FunctionID.SPOTCOLOR__REMOVE_REF, mConnectionHandler);
    IntMarshaller.Encode(sendStream.Writer, mReferenceCount, mConnectionHandler);

        ByteStream recvData = mConnectionHandler.Send(sendStream, true);

        mConnectionHandler.Free(recvData);
      }
    }

    /// <summary>
    /// Counts one more remote reference held through this proxy. The lock guards against concurrent
    /// increments; ReleaseReferences reads the count after RemoveProxy, when the handler no longer
    /// raises it.
    /// </summary>
    public void IncreaseReferenceCount()
    {
      lock(this) {
        ++mReferenceCount;
      }
    }

    /// <summary>
    /// Every remote method follows the same sequence: allocate, write the header, write the
    /// arguments, Send, decode the result, Free the reply, then keep the proxy alive. The stub
    /// reads fields in exactly this order, so changing the order on one side alone breaks the call.
    /// </summary>
    public bool IsChanged()
    {
      // 9 covers the header only, which is two ints plus the module id byte. Methods with
      // arguments add each argument's SizeOf to it.
      int sizeHint = 9;

      //- Method id
      ByteStream sendStream = mConnectionHandler.Allocate(sizeHint);

      IntMarshaller.Encode(sendStream.Writer, StubId, mConnectionHandler);
      ByteMarshaller.Encode(sendStream.Writer, mModuleId, mConnectionHandler);
      IntMarshaller.Encode(sendStream.Writer, (int)FunctionID.SPOTCOLOR_IS_CHANGED, mConnectionHandler);

      ByteStream recvData = mConnectionHandler.Send(sendStream, true);
      // A null reply means the connection dropped during the call. Methods that return a value
      // cannot continue without one, so they assert here, while the void methods skip this check.
      Dus.Assert(recvData != null, "The connection was lost unexpectedly during method call but 'Spotcolor.IsChanged' has a return value or out params!", "DUS", "C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\SpotcolorProxy.cs", 93, "IsChanged");

      // The reply holds only the encoded return value, so it is decoded from the start of the
      // stream.
      bool returnValue = BoolMarshaller.Decode(recvData.Reader, mConnectionHandler);

      mConnectionHandler.Free(recvData);

      // Keeps this proxy reachable until the reply is handled. Otherwise the finalizer could queue
      // ReleaseReferences while the call is still using StubId on the other side.
      GC.KeepAlive(this);

      return returnValue;
    }


    public bool IsPredefined()
    {
      int sizeHint = 9;

      //- Method id
      ByteStream sendStream = mConnectionHandler.Allocate(sizeHint);

      IntMarshaller.Encode(sendStream.Writer, StubId, mConnectionHandler);
      ByteMarshaller.Encode(sendStream.Writer, mModuleId, mConnectionHandler);
      IntMarshaller.Encode(sendStream.Writer, (int)FunctionID.SPOTCOLOR_IS_PREDEFINED, mConnectionHandler);

      ByteStream recvData = mConnectionHandler.Send(sendStream, true);
      Dus.Assert(recvData != null, "The connection was lost unexpectedly during method call but 'Spotcolor.IsPredefined' has a return value or out params!", "DUS", "C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\SpotcolorProxy.cs", 112, "IsPredefined");

      bool returnValue = BoolMarshaller.Decode(recvData.Reader, mConnectionHandler);

      mConnectionHandler.Free(recvData);

      GC.KeepAlive(this);

      return returnValue;
    }


    public bool IsInUse()
    {
      int sizeHint = 9;

      //- Method id
      ByteStream sendStream = mConnectionHandler.Allocate(sizeHint);

      IntMarshaller.Encode(sendStream.Writer, StubId, mConnectionHandler);
      ByteMarshaller.Encode(sendStream.Writer, mModuleId, mConnectionHandler);
      IntMarshaller.Encode(sendStream.Writer, (int)FunctionID.SPOTCOLOR_IS_IN_USE, mConnectionHandler);

      ByteStream recvData = mConnectionHandler.Send(sendStream, true);
      Dus.Assert(recvData != null, "The connection was lost unexpectedly during method call but 'Spotcolor.IsInUse' has a return value or out params!", "DUS", "C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\SpotcolorProxy.cs", 131, "IsInUse");

      bool returnValue = BoolMarshaller.Decode(recvData.Reader, mConnectionHandler);

      mConnectionHandler.Free(recvData);

      GC.KeepAlive(this);

      return returnValue;
    }


    /// <summary>
    /// The name travels back through StringMarshaller, which reads exactly what the stub wrote.
    /// </summary>
    public string GetName()
    {
      int sizeHint = 9;

      //- Method id
      ByteStream sendStream = mConnectionHandler.Allocate(sizeHint);

      IntMarshaller.Encode(sendStream.Writer, StubId, mConnectionHandler);
      ByteMarshaller.Encode(sendStream.Writer, mModuleId, mConnectionHandler);
      IntMarshaller.Encode(sendStream.Writer, (int)FunctionID.SPOTCOLOR_GET_NAME, mConnectionHandler);

      ByteStream recvData = mConnectionHandler.Send(sendStream, true);
      Dus.Assert(recvData != null, "The connection was lost unexpectedly during method call but 'Spotcolor.GetName' has a return value or out params!", "DUS", "C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\SpotcolorProxy.cs", 150, "GetName");

      string returnValue = StringMarshaller.Decode(recvData.Reader, mConnectionHandler);

      mConnectionHandler.Free(recvData);

      GC.KeepAlive(this);

      return returnValue;
    }


    /// <summary>
    /// The size hint grows with the argument. For example, 9 plus StringMarshaller.SizeOf(name)
    /// reserves room for the header and the encoded name.
    /// </summary>
    public void SetName(string name)
    {
      int sizeHint = 9;

      sizeHint += StringMarshaller.SizeOf(name);

      //- Method id
      ByteStream sendStream = mConnectionHandler.Allocate(sizeHint);

      IntMarshaller.Encode(sendStream.Writer, StubId, mConnectionHandler);
      ByteMarshaller.Encode(sendStream.Writer, mModuleId, mConnectionHandler);
      IntMarshaller.Encode(sendStream.Writer, (int)FunctionID.SPOTCOLOR_SET_NAME, mConnectionHandler);
      StringMarshaller.Encode( sendStream.Writer, name, mConnectionHandler );

      // No result is expected, so the reply is freed without a null check or a decode.
      ByteStream recvData = mConnectionHandler.Send(sendStream, true);

      mConnectionHandler.Free(recvData);

      GC.KeepAlive(this);
    }

    public Lab GetLab()
    {
      int sizeHint = 9;

      //- Method id
      ByteStream sendStream = mConnectionHandler.Allocate(sizeHint);

      IntMarshaller.Encode(sendStream.Writer, StubId, mConnectionHandler);
      ByteMarshaller.Encode(sendStream.Writer, mModuleId, mConnectionHandler);
      IntMarshaller.Encode(sendStream.Writer, (int)FunctionID.SPOTCOLOR_GET_LAB, mConnectionHandler);

      ByteStream recvData = mConnectionHandler.Send(sendStream, true);
      Dus.Assert(recvData != null, "The connection was lost unexpectedly during method call but 'Spotcolor.GetLab' has a return value or out params!", "DUS", "C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\SpotcolorProxy.cs", 187, "GetLab");

      // Lab decoding needs the brokers, unlike the bool and string results.
      Lab returnValue = LabMarshaller.Decode(recvData.Reader, mConnectionHandler, mBrokers);

      mConnectionHandler.Free(recvData);

      GC.KeepAlive(this);

      return returnValue;
    }


    /// <summary>
    /// cmset, halftone and tint are written in this order, and the stub decodes them in the same
    /// order before calling GetCMYK.
    /// </summary>
    public CMYKType GetCMYK(string cmset, string halftone, int tint)
    {
      int sizeHint = 9;

      sizeHint += StringMarshaller.SizeOf(cmset);
      sizeHint += StringMarshaller.SizeOf(halftone);
      sizeHint += IntMarshaller.SizeOf(tint);

      //- Method id
      ByteStream sendStream = mConnectionHandler.Allocate(sizeHint);

      IntMarshaller.Encode(sendStream.Writer, StubId, mConnectionHandler);
      ByteMarshaller.Encode(sendStream.Writer, mModuleId, mConnectionHandler);
      IntMarshaller.Encode(sendStream.Writer, (int)FunctionID.SPOTCOLOR_GET_CMYK, mConnectionHandler);
      StringMarshaller.Encode( sendStream.Writer, cmset, mConnectionHandler );
      StringMarshaller.Encode( sendStream.Writer, halftone, mConnectionHandler );
      IntMarshaller.Encode( sendStream.Writer, tint, mConnectionHandler );

      ByteStream recvData = mConnectionHandler.Send(sendStream, true);
      Dus.Assert(recvData != null, "The connection was lost unexpectedly during method call but 'Spotcolor.GetCMYK' has a return value or out params!", "DUS", "C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\SpotcolorProxy.cs", 212, "GetCMYK");

      CMYKType returnValue = CMYKTypeMarshaller.Decode(recvData.Reader, mConnectionHandler, mBrokers);

      mConnectionHandler.Free(recvData);

      GC.KeepAlive(this);

      return returnValue;
    }


    /// <summary>
    /// The size hint sums all four argument sizes before the single Allocate. The CMYKType is
    /// encoded last, after the three keys that SetCMYK shares with GetCMYK.
    /// </summary>
    public bool SetCMYK(string cmset, string halftone, int tint, CMYKType cmyk)
    {
      int sizeHint = 9;

      sizeHint += StringMarshaller.SizeOf(cmset);
      sizeHint += StringMarshaller.SizeOf(halftone);
      sizeHint += IntMarshaller.SizeOf(tint);
      sizeHint += CMYKTypeMarshaller.SizeOf(cmyk);

      //- Method id
      ByteStream sendStream = mConnectionHandler.Allocate(sizeHint);

      IntMarshaller.Encode(sendStream.Writer, StubId, mConnectionHandler);
      ByteMarshaller.Encode(sendStream.Writer, mModuleId, mConnectionHandler);
      IntMarshaller.Encode(sendStream.Writer, (int)FunctionID.SPOTCOLOR_SET_CMYK, mConnectionHandler);
      StringMarshaller.Encode( sendStream.Writer, cmset, mConnectionHandler );
      StringMarshaller.Encode( sendStream.Writer, halftone, mConnectionHandler );
      IntMarshaller.Encode( sendStream.Writer, tint, mConnectionHandler );
      CMYKTypeMarshaller.Encode( sendStream.Writer, cmyk, mConnectionHandler, mBrokers );

      ByteStream recvData = mConnectionHandler.Send(sendStream, true);
      Dus.Assert(recvData != null, "The connection was lost unexpectedly during method call but 'Spotcolor.SetCMYK' has a return value or out params!", "DUS", "C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\SpotcolorProxy.cs", 239, "SetCMYK");

      bool returnValue = BoolMarshaller.Decode(recvData.Reader, mConnectionHandler);

      mConnectionHandler.Free(recvData);

      GC.KeepAlive(this);

      return returnValue;
    }


    /// <summary>
    /// Sends the same three keys as GetCMYK and returns the bool that the remote UnsetCMYK
    /// produced.
    /// </summary>
    public bool UnsetCMYK(string cmset, string halftone, int tint)
    {
      int sizeHint = 9;

      sizeHint += StringMarshaller.SizeOf(cmset);
      sizeHint += StringMarshaller.SizeOf(halftone);
      sizeHint += IntMarshaller.SizeOf(tint);

      //- Method id
      ByteStream sendStream = mConnectionHandler.Allocate(sizeHint);

      IntMarshaller.Encode(sendStream.Writer, StubId, mConnectionHandler);
      ByteMarshaller.Encode(sendStream.Writer, mModuleId, mConnectionHandler);
      IntMarshaller.Encode(sendStream.Writer, (int)FunctionID.SPOTCOLOR_UNSET_CMYK, mConnectionHandler);
      StringMarshaller.Encode( sendStream.Writer, cmset, mConnectionHandler );
      StringMarshaller.Encode( sendStream.Writer, halftone, mConnectionHandler );
      IntMarshaller.Encode( sendStream.Writer, tint, mConnectionHandler );

      ByteStream recvData = mConnectionHandler.Send(sendStream, true);
      Dus.Assert(recvData != null, "The connection was lost unexpectedly during method call but 'Spotcolor.UnsetCMYK' has a return value or out params!", "DUS", "C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\SpotcolorProxy.cs", 264, "UnsetCMYK");

      bool returnValue = BoolMarshaller.Decode(recvData.Reader, mConnectionHandler);

      mConnectionHandler.Free(recvData);

      GC.KeepAlive(this);

      return returnValue;
    }


    /// <summary>
    /// The list is rebuilt from the reply by CMYKContextListMarshaller, so the caller gets its own
    /// List instance.
    /// </summary>
    public List<CMYKContext> GetCustomCMYKValues()
    {
      int sizeHint = 9;

      //- Method id
      ByteStream sendStream = mConnectionHandler.Allocate(sizeHint);

      IntMarshaller.Encode(sendStream.Writer, StubId, mConnectionHandler);
      ByteMarshaller.Encode(sendStream.Writer, mModuleId, mConnectionHandler);
      IntMarshaller.Encode(sendStream.Writer, (int)FunctionID.SPOTCOLOR_GET_CUSTOM_CMYK_VALUES, mConnectionHandler);

      ByteStream recvData = mConnectionHandler.Send(sendStream, true);
      Dus.Assert(recvData != null, "The connection was lost unexpectedly during method call but 'Spotcolor.GetCustomCMYKValues' has a return value or out params!", "DUS", "C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\SpotcolorProxy.cs", 283, "GetCustomCMYKValues");

      List<CMYKContext> returnValue = CMYKContextListMarshaller.Decode(recvData.Reader, mConnectionHandler, mBrokers);

      mConnectionHandler.Free(recvData);

      GC.KeepAlive(this);

      return returnValue;
    }


    /// <summary>
    /// Takes the same two string keys as GetCMYK but no tint, and receives a list of contexts.
    /// </summary>
    public List<CMYKContext> GetCMYKTints(string cmset, string halftone)
    {
      int sizeHint = 9;

      sizeHint += StringMarshaller.SizeOf(cmset);
      sizeHint += StringMarshaller.SizeOf(halftone);

      //- Method id
      ByteStream sendStream = mConnectionHandler.Allocate(sizeHint);

      IntMarshaller.Encode(sendStream.Writer, StubId, mConnectionHandler);
      ByteMarshaller.Encode(sendStream.Writer, mModuleId, mConnectionHandler);
      IntMarshaller.Encode(sendStream.Writer, (int)FunctionID.SPOTCOLOR_GET_CMYK_TINTS, mConnectionHandler);
      StringMarshaller.Encode( sendStream.Writer, cmset, mConnectionHandler );
      StringMarshaller.Encode( sendStream.Writer, halftone, mConnectionHandler );

      ByteStream recvData = mConnectionHandler.Send(sendStream, true);
      Dus.Assert(recvData != null, "The connection was lost unexpectedly during method call but 'Spotcolor.GetCMYKTints' has a return value or out params!", "DUS", "C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\SpotcolorProxy.cs", 306, "GetCMYKTints");

      List<CMYKContext> returnValue = CMYKContextListMarshaller.Decode(recvData.Reader, mConnectionHandler, mBrokers);

      mConnectionHandler.Free(recvData);

      GC.KeepAlive(this);

      return returnValue;
    }


    public bool IsFactoryInstalled()
    {
      int sizeHint = 9;

      //- Method id
      ByteStream sendStream = mConnectionHandler.Allocate(sizeHint);

      IntMarshaller.Encode(sendStream.Writer, StubId, mConnectionHandler);
      ByteMarshaller.Encode(sendStream.Writer, mModuleId, mConnectionHandler);
      IntMarshaller.Encode(sendStream.Writer, (int)FunctionID.SPOTCOLOR_IS_FACTORY_INSTALLED, mConnectionHandler);

      ByteStream recvData = mConnectionHandler.Send(sendStream, true);
      Dus.Assert(recvData != null, "The connection was lost unexpectedly during method call but 'Spotcolor.IsFactoryInstalled' has a return value or out params!", "DUS", "C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\SpotcolorProxy.cs", 325, "IsFactoryInstalled");

      bool returnValue = BoolMarshaller.Decode(recvData.Reader, mConnectionHandler);

      mConnectionHandler.Free(recvData);

      GC.KeepAlive(this);

      return returnValue;
    }


    /// <summary>
    /// A void call with no arguments. It still waits on Send and frees the reply, so it returns
    /// only after the peer has handled the request.
    /// </summary>
    public void OnCalibrationComplete()
    {
      int sizeHint = 9;

      //- Method id
      ByteStream sendStream = mConnectionHandler.Allocate(sizeHint);

      IntMarshaller.Encode(sendStream.Writer, StubId, mConnectionHandler);
      ByteMarshaller.Encode(sendStream.Writer, mModuleId, mConnectionHandler);
      IntMarshaller.Encode(sendStream.Writer, (int)FunctionID.SPOTCOLOR_ON_CALIBRATION_COMPLETE, mConnectionHandler);

      ByteStream recvData = mConnectionHandler.Send(sendStream, true);

      mConnectionHandler.Free(recvData);

      GC.KeepAlive(this);
    }

    /// <summary>
    /// Set once under the lock in ReleaseReferences and read by the finalizer to avoid queuing a
    /// second release.
    /// </summary>
    private bool mDisposed;

    /// <summary>
    /// Id of the remote stub, and the first field of every request this proxy sends.
    /// </summary>
    public int StubId { get; }
    /// <summary>
    /// Starts at 1 for the reference this proxy was created with. Each IncreaseReferenceCount adds
    /// one, and ReleaseReferences sends the total. For example, after two increments it sends 3.
    /// </summary>
    private int mReferenceCount = 1;
    private ConnectionHandler mConnectionHandler;
    private readonly IInterfaceBrokers mBrokers;

    /// <summary>
    /// Cached result of GetModuleId("colori"), written as one byte into every request header.
    /// </summary>
    private byte mModuleId;
  }
}
