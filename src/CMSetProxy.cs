/*
 * Forwards each call on the color-management set interface to a remote peer over an IPC connection
 * and turns each reply back into a .NET value. Every method sizes a request buffer and writes a
 * fixed header of stub id, module id and function id. It then appends its arguments in parameter
 * order and sends the request; a method with a result decodes the reply before handing the stream
 * back. All calls share the connection handler and brokers given at construction, the stub id
 * names the remote object, and the module id is looked up once. References are counted locally and
 * returned to the peer in one message on release, either explicitly or from the finalizer.
 */
namespace Ixvera.IFace.Colori
{
  using Dus = Ixvera.Proglibs.Dus.Dus;
  using Ixvera.Proglibs.Ipc2;
  using System;

  /// <summary>
  /// Keeps no copy of remote state. Each ICMSet member is a full request and reply round trip, and
  /// the only local state is the stub id, module id, reference count and disposed flag.
  /// </summary>
  internal class CMSetProxy : ICMSet, Ixvera.Proglibs.Ipc2.IProxy
  {
    /// <summary>
    /// Set once, under the lock on this, by ReleaseReferences. After that a second call and the
    /// finalizer's task both return early, so the peer hears about this proxy's references at most
    /// once.
    /// </summary>
    bool mDisposed = false;
    /// <summary>
    /// The one channel used for every call. It also allocates the request streams, and each
    /// response stream it returns is handed back with Free once the reply has been read.
    /// </summary>
    ConnectionHandler mConnectionHandler;
    /// <summary>
    /// Passed only to the marshallers of composite values (sheet side, curves, targets, curve
    /// settings, media, paperwhite values). The bool, int, byte and string marshallers take just
    /// the handler.
    /// </summary>
    readonly IInterfaceBrokers mBrokers;
    /// <summary>
    /// Looked up once from the handler under the name "colori" and written as the second header
    /// field of every request, right after the stub id.
    /// </summary>
    byte mModuleId;

    /// <summary>
    /// Identifies the remote object on the peer. It is the first field of every request and the key
    /// that RemoveProxy takes when the proxy is released.
    /// </summary>
    public int StubId { get; }

    /// <summary>
    /// The handler is stored before GetModuleId is called through the field. The reference count
    /// starts at 1, so a new proxy already stands for one remote reference that release must
    /// return.
    /// </summary>
    internal CMSetProxy(int stubId, ConnectionHandler connectionHandler, IInterfaceBrokers brokers)
    {
      StubId = stubId;
      mConnectionHandler = connectionHandler;
      mBrokers = brokers;
      mModuleId = mConnectionHandler.GetModuleId("colori");
    }

    /// <summary>
    /// Releases only when no explicit release has happened. The unlocked flag check is only a
    /// shortcut, because ReleaseReferences checks again under the lock, so a race with an explicit
    /// call still sends one message. Exceptions are swallowed because one escaping a finalizer
    /// would end the process.
    /// </summary>
    ~ CMSetProxy()
    {
      try
      {
        if (!mDisposed)
        {
          // Run on the thread pool, so the finalizer thread never waits for the peer's reply.
          System.Threading.Tasks.Task.Run(ReleaseReferences);
        }
      }
      catch (Exception)
      { }
    }

    /// <summary>
    /// Removes the proxy from the connection handler, then tells the remote side how many
    /// references this proxy holds. The removal happens whether or not the connection is still up, so the
    /// handler never keeps a proxy that has been released.
    /// </summary>
    public void ReleaseReferences()
    {
      // Shares the monitor on this with IncreaseReferenceCount, so setting the flag cannot
      // interleave with a count update made under the same lock.
      lock (this)
      {
        // Later calls, including the finalizer's task after an explicit release, return here
        // without touching the handler or the connection.
        if (mDisposed) return;
        mDisposed = true;
      }
      // Before the count is read: the handler raises a reused proxy's count under its own lock,
      // which RemoveProxy takes, so no reference joins the count after it is sent.
      mConnectionHandler.RemoveProxy(StubId);
      // With the connection down, no message is sent. The local removal above has still happened,
      // so the proxy is released locally only.
      if (mConnectionHandler.IsConnected)
      {
        // 13 is the 9-byte header used by every call below, plus room for the single
        // reference-count int. No variable payload follows.
        var size = 13; // total size: 13(+ variable payload)
        ByteStream request = mConnectionHandler.Allocate(size);
        IntMarshaller.Encode(request.Writer, StubId, mConnectionHandler);
        ByteMarshaller.Encode(request.Writer, mModuleId, mConnectionHandler);
        // A remove-reference message rather than an interface call. The count lets the peer drop
        // every reference this proxy gathered in one step. For example, after two
        // IncreaseReferenceCount calls the count is 1 + 2 = 3, and 3 is sent.
        IntMarshaller.Encode(request.Writer, (int)FunctionID.CMSET__REMOVE_REF, mConnectionHandler);
        IntMarshaller.Encode(request.Writer, mReferenceCount, mConnectionHandler);
        // The reply carries nothing the proxy needs. It is waited for, so the peer has handled the
        // release before this returns, and then it is freed.
        ByteStream response = mConnectionHandler.Send(request, true); mConnectionHandler.Free(response);
      }
    }

    /// <summary>
    /// Starts at one for the reference that created the proxy. IncreaseReferenceCount raises it, it
    /// is never lowered, and ReleaseReferences sends it whole.
    /// </summary>
    int mReferenceCount = 1;
    /// <summary>
    /// Each call adds one reference that the single release message later returns to the peer.
    /// </summary>
    public void IncreaseReferenceCount()
    {
      lock (this) // Protect against concurrent writes from multiple threads 
      {
        ++mReferenceCount;
      }
    }

    /// <summary>
    /// Takes no arguments, so the request is only the 9-byte header. The reply holds one bool.
    /// </summary>
    public bool IsFactoryInstalled()
    {
      int __size = 9; // total size: 9(+ variable payload)
      ByteStream __request = mConnectionHandler.Allocate(__size);
      IntMarshaller.Encode(__request.Writer, StubId, mConnectionHandler);
      ByteMarshaller.Encode(__request.Writer, mModuleId, mConnectionHandler);
      IntMarshaller.Encode(__request.Writer, (int)FunctionID.CMSET_IS_FACTORY_INSTALLED, mConnectionHandler);
      // Blocks until the reply stream comes back. Its contents are read through its Reader before
      // the stream is freed.
      ByteStream __response = mConnectionHandler.Send(__request, true);
      // Fires when Send returns null, which the message ties to a lost connection. Methods without
      // a result skip this check and free the response directly.
      Dus.Assert(__response != null, "The connection was lost unexpectedly during method call but 'CMSet.IsFactoryInstalled' has a return value or out params!", "DUS", "C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\CMSetProxy.cs", 93, "IsFactoryInstalled");
      var __result = BoolMarshaller.Decode(__response.Reader, mConnectionHandler);
      // Freed only after decoding, because the decoded value is read from this stream.
      mConnectionHandler.Free(__response);
      // Keeps the proxy reachable until the reply is decoded. Without it, the finalizer could run
      // once the last field read is done and release the remote references while the call is still
      // in flight.
      System.GC.KeepAlive(this);
      return __result;
    }

    /// <summary>
    /// Header-only request like IsFactoryInstalled. The reply is decoded as a string.
    /// </summary>
    public string GetDescription()
    {
      int __size = 9; // total size: 9(+ variable payload)
      ByteStream __request = mConnectionHandler.Allocate(__size);
      IntMarshaller.Encode(__request.Writer, StubId, mConnectionHandler);
      ByteMarshaller.Encode(__request.Writer, mModuleId, mConnectionHandler);
      IntMarshaller.Encode(__request.Writer, (int)FunctionID.CMSET_GET_DESCRIPTION, mConnectionHandler);
      ByteStream __response = mConnectionHandler.Send(__request, true);
      Dus.Assert(__response != null, "The connection was lost unexpectedly during method call but 'CMSet.GetDescription' has a return value or out params!", "DUS", "C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\CMSetProxy.cs", 112, "GetDescription");
      var __result = StringMarshaller.Decode(__response.Reader, mConnectionHandler);
      mConnectionHandler.Free(__response);
      System.GC.KeepAlive(this);
      return __result;
    }

    /// <summary>
    /// The request grows by the encoded size of halftone, computed before Allocate so the buffer
    /// fits the string. The string follows the header.
    /// </summary>
    public string GetProfile(string halftone)
    {
      int __size = 9; // total size: 9(+ variable payload)
      // SizeOf must match what Encode writes below, or the allocated stream would be too small or
      // too large for the request.
      __size += StringMarshaller.SizeOf(halftone);
      ByteStream __request = mConnectionHandler.Allocate(__size);
      IntMarshaller.Encode(__request.Writer, StubId, mConnectionHandler);
      ByteMarshaller.Encode(__request.Writer, mModuleId, mConnectionHandler);
      IntMarshaller.Encode(__request.Writer, (int)FunctionID.CMSET_GET_PROFILE, mConnectionHandler);
      StringMarshaller.Encode(__request.Writer, halftone, mConnectionHandler);
      ByteStream __response = mConnectionHandler.Send(__request, true);
      Dus.Assert(__response != null, "The connection was lost unexpectedly during method call but 'CMSet.GetProfile' has a return value or out params!", "DUS", "C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\CMSetProxy.cs", 133, "GetProfile");
      // The reply is a string, decoded without the brokers just as the argument was encoded.
      var __result = StringMarshaller.Decode(__response.Reader, mConnectionHandler);
      mConnectionHandler.Free(__response);
      System.GC.KeepAlive(this);
      return __result;
    }

    /// <summary>
    /// One sheet-side argument. Its size and encoding go through its own marshaller with the
    /// brokers, and the reply decodes into a curves value, also through the brokers.
    /// </summary>
    public CMYKCurves GetCalibration(HalftoneSheetSide halftoneSheetSide)
    {
      int __size = 9; // total size: 9(+ variable payload)
      __size += HalftoneSheetSideMarshaller.SizeOf(halftoneSheetSide);
      ByteStream __request = mConnectionHandler.Allocate(__size);
      IntMarshaller.Encode(__request.Writer, StubId, mConnectionHandler);
      ByteMarshaller.Encode(__request.Writer, mModuleId, mConnectionHandler);
      IntMarshaller.Encode(__request.Writer, (int)FunctionID.CMSET_GET_CALIBRATION, mConnectionHandler);
      HalftoneSheetSideMarshaller.Encode(__request.Writer, halftoneSheetSide, mConnectionHandler, mBrokers);
      ByteStream __response = mConnectionHandler.Send(__request, true);
      Dus.Assert(__response != null, "The connection was lost unexpectedly during method call but 'CMSet.GetCalibration' has a return value or out params!", "DUS", "C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\CMSetProxy.cs", 154, "GetCalibration");
      // Composite results need the brokers to be rebuilt from the reply, unlike the bool, int and
      // string results elsewhere.
      var __result = CMYKCurvesMarshaller.Decode(__response.Reader, mConnectionHandler, mBrokers);
      mConnectionHandler.Free(__response);
      System.GC.KeepAlive(this);
      return __result;
    }

    /// <summary>
    /// Same request layout as GetCalibration with a different function id. The reply is returned as
    /// the string the peer sent and is not parsed here.
    /// </summary>
    public string GetCalibrationDate(HalftoneSheetSide halftoneSheetSide)
    {
      int __size = 9; // total size: 9(+ variable payload)
      __size += HalftoneSheetSideMarshaller.SizeOf(halftoneSheetSide);
      ByteStream __request = mConnectionHandler.Allocate(__size);
      IntMarshaller.Encode(__request.Writer, StubId, mConnectionHandler);
      ByteMarshaller.Encode(__request.Writer, mModuleId, mConnectionHandler);
      IntMarshaller.Encode(__request.Writer, (int)FunctionID.CMSET_GET_CALIBRATION_DATE, mConnectionHandler);
      HalftoneSheetSideMarshaller.Encode(__request.Writer, halftoneSheetSide, mConnectionHandler, mBrokers);
      ByteStream __response = mConnectionHandler.Send(__request, true);
      Dus.Assert(__response != null, "The connection was lost unexpectedly during method call but 'CMSet.GetCalibrationDate' has a return value or out params!", "DUS", "C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\CMSetProxy.cs", 175, "GetCalibrationDate");
      var __result = StringMarshaller.Decode(__response.Reader, mConnectionHandler);
      mConnectionHandler.Free(__response);
      System.GC.KeepAlive(this);
      return __result;
    }

    /// <summary>
    /// No result, so the response is freed without the null check the getters make. The request is
    /// the header plus the encoded description.
    /// </summary>
    public void SetDescription(string description)
    {
      int __size = 9; // total size: 9(+ variable payload)
      __size += StringMarshaller.SizeOf(description);
      ByteStream __request = mConnectionHandler.Allocate(__size);
      IntMarshaller.Encode(__request.Writer, StubId, mConnectionHandler);
      ByteMarshaller.Encode(__request.Writer, mModuleId, mConnectionHandler);
      IntMarshaller.Encode(__request.Writer, (int)FunctionID.CMSET_SET_DESCRIPTION, mConnectionHandler);
      StringMarshaller.Encode(__request.Writer, description, mConnectionHandler);
      ByteStream __response = mConnectionHandler.Send(__request, true);
      // The stream is handed back even though nothing is read from it, so each round trip returns
      // its response to the handler.
      mConnectionHandler.Free(__response);
      System.GC.KeepAlive(this);
    }

    /// <summary>
    /// Two strings, sized and then written in the same order, halftone first and name second. The
    /// request has no field names, so position alone tells the peer which is which.
    /// </summary>
    public void SetProfile(string halftone,
      string name)
    {
      int __size = 9; // total size: 9(+ variable payload)
      __size += StringMarshaller.SizeOf(halftone);
      // Both string sizes are added before allocation, so one buffer holds the header and both
      // arguments.
      __size += StringMarshaller.SizeOf(name);
      ByteStream __request = mConnectionHandler.Allocate(__size);
      IntMarshaller.Encode(__request.Writer, StubId, mConnectionHandler);
      ByteMarshaller.Encode(__request.Writer, mModuleId, mConnectionHandler);
      IntMarshaller.Encode(__request.Writer, (int)FunctionID.CMSET_SET_PROFILE, mConnectionHandler);
      StringMarshaller.Encode(__request.Writer, halftone, mConnectionHandler);
      StringMarshaller.Encode(__request.Writer, name, mConnectionHandler);
      ByteStream __response = mConnectionHandler.Send(__request, true);
      mConnectionHandler.Free(__response);
      System.GC.KeepAlive(this);
    }

    /// <summary>
    /// Pairs a sheet side with a set of curves. Both sizes are summed before Allocate, and both
    /// values are encoded with the brokers in parameter order.
    /// </summary>
    public void SetCalibration(HalftoneSheetSide halftoneSheetSide,
      CMYKCurves curves)
    {
      int __size = 9; // total size: 9(+ variable payload)
      __size += HalftoneSheetSideMarshaller.SizeOf(halftoneSheetSide);
      __size += CMYKCurvesMarshaller.SizeOf(curves);
      ByteStream __request = mConnectionHandler.Allocate(__size);
      IntMarshaller.Encode(__request.Writer, StubId, mConnectionHandler);
      ByteMarshaller.Encode(__request.Writer, mModuleId, mConnectionHandler);
      IntMarshaller.Encode(__request.Writer, (int)FunctionID.CMSET_SET_CALIBRATION, mConnectionHandler);
      HalftoneSheetSideMarshaller.Encode(__request.Writer, halftoneSheetSide, mConnectionHandler, mBrokers);
      // Written after the sheet side, matching the size sum above. The encode order must follow
      // the parameter order the peer reads.
      CMYKCurvesMarshaller.Encode(__request.Writer, curves, mConnectionHandler, mBrokers);
      ByteStream __response = mConnectionHandler.Send(__request, true);
      mConnectionHandler.Free(__response);
      System.GC.KeepAlive(this);
    }

    /// <summary>
    /// Same shape as SetCalibration, but the second argument is a calibration target with its own
    /// marshaller and function id.
    /// </summary>
    public void SetCalibrationTarget(HalftoneSheetSide halftoneSheetSide,
      CalibrationTarget target)
    {
      int __size = 9; // total size: 9(+ variable payload)
      __size += HalftoneSheetSideMarshaller.SizeOf(halftoneSheetSide);
      __size += CalibrationTargetMarshaller.SizeOf(target);
      ByteStream __request = mConnectionHandler.Allocate(__size);
      IntMarshaller.Encode(__request.Writer, StubId, mConnectionHandler);
      ByteMarshaller.Encode(__request.Writer, mModuleId, mConnectionHandler);
      IntMarshaller.Encode(__request.Writer, (int)FunctionID.CMSET_SET_CALIBRATION_TARGET, mConnectionHandler);
      HalftoneSheetSideMarshaller.Encode(__request.Writer, halftoneSheetSide, mConnectionHandler, mBrokers);
      CalibrationTargetMarshaller.Encode(__request.Writer, target, mConnectionHandler, mBrokers);
      ByteStream __response = mConnectionHandler.Send(__request, true);
      mConnectionHandler.Free(__response);
      System.GC.KeepAlive(this);
    }

    /// <summary>
    /// Read counterpart of SetCalibrationTarget. The sheet side is the only argument, and the reply
    /// decodes into a target through the brokers.
    /// </summary>
    public CalibrationTarget GetCalibrationTarget(HalftoneSheetSide halftoneSheetSide)
    {
      int __size = 9; // total size: 9(+ variable payload)
      __size += HalftoneSheetSideMarshaller.SizeOf(halftoneSheetSide);
      ByteStream __request = mConnectionHandler.Allocate(__size);
      IntMarshaller.Encode(__request.Writer, StubId, mConnectionHandler);
      ByteMarshaller.Encode(__request.Writer, mModuleId, mConnectionHandler);
      IntMarshaller.Encode(__request.Writer, (int)FunctionID.CMSET_GET_CALIBRATION_TARGET, mConnectionHandler);
      HalftoneSheetSideMarshaller.Encode(__request.Writer, halftoneSheetSide, mConnectionHandler, mBrokers);
      ByteStream __response = mConnectionHandler.Send(__request, true);
      Dus.Assert(__response != null, "The connection was lost unexpectedly during method call but 'CMSet.GetCalibrationTarget' has a return value or out params!", "DUS", "C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\CMSetProxy.cs", 274, "GetCalibrationTarget");
      var __result = CalibrationTargetMarshaller.Decode(__response.Reader, mConnectionHandler, mBrokers);
      mConnectionHandler.Free(__response);
      System.GC.KeepAlive(this);
      return __result;
    }

    /// <summary>
    /// Sheet-side request with a bool reply. It can be asked before GetCalibrationTarget, and the
    /// proxy itself does not call one from the other.
    /// </summary>
    public bool HasCalibrationTarget(HalftoneSheetSide halftoneSheetSide)
    {
      int __size = 9; // total size: 9(+ variable payload)
      __size += HalftoneSheetSideMarshaller.SizeOf(halftoneSheetSide);
      ByteStream __request = mConnectionHandler.Allocate(__size);
      IntMarshaller.Encode(__request.Writer, StubId, mConnectionHandler);
      ByteMarshaller.Encode(__request.Writer, mModuleId, mConnectionHandler);
      IntMarshaller.Encode(__request.Writer, (int)FunctionID.CMSET_HAS_CALIBRATION_TARGET, mConnectionHandler);
      HalftoneSheetSideMarshaller.Encode(__request.Writer, halftoneSheetSide, mConnectionHandler, mBrokers);
      ByteStream __response = mConnectionHandler.Send(__request, true);
      Dus.Assert(__response != null, "The connection was lost unexpectedly during method call but 'CMSet.HasCalibrationTarget' has a return value or out params!", "DUS", "C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\CMSetProxy.cs", 295, "HasCalibrationTarget");
      var __result = BoolMarshaller.Decode(__response.Reader, mConnectionHandler);
      mConnectionHandler.Free(__response);
      System.GC.KeepAlive(this);
      return __result;
    }

    /// <summary>
    /// Same layout as HasCalibrationTarget under the calibration function id. The reply is one
    /// bool.
    /// </summary>
    public bool HasCalibration(HalftoneSheetSide halftoneSheetSide)
    {
      int __size = 9; // total size: 9(+ variable payload)
      __size += HalftoneSheetSideMarshaller.SizeOf(halftoneSheetSide);
      ByteStream __request = mConnectionHandler.Allocate(__size);
      IntMarshaller.Encode(__request.Writer, StubId, mConnectionHandler);
      ByteMarshaller.Encode(__request.Writer, mModuleId, mConnectionHandler);
      IntMarshaller.Encode(__request.Writer, (int)FunctionID.CMSET_HAS_CALIBRATION, mConnectionHandler);
      HalftoneSheetSideMarshaller.Encode(__request.Writer, halftoneSheetSide, mConnectionHandler, mBrokers);
      ByteStream __response = mConnectionHandler.Send(__request, true);
      Dus.Assert(__response != null, "The connection was lost unexpectedly during method call but 'CMSet.HasCalibration' has a return value or out params!", "DUS", "C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\CMSetProxy.cs", 316, "HasCalibration");
      var __result = BoolMarshaller.Decode(__response.Reader, mConnectionHandler);
      mConnectionHandler.Free(__response);
      System.GC.KeepAlive(this);
      return __result;
    }

    /// <summary>
    /// Only the sheet side is sent, and no reply value is read. The response is freed without a
    /// null check.
    /// </summary>
    public void ClearCalibrationTarget(HalftoneSheetSide halftoneSheetSide)
    {
      int __size = 9; // total size: 9(+ variable payload)
      __size += HalftoneSheetSideMarshaller.SizeOf(halftoneSheetSide);
      ByteStream __request = mConnectionHandler.Allocate(__size);
      IntMarshaller.Encode(__request.Writer, StubId, mConnectionHandler);
      ByteMarshaller.Encode(__request.Writer, mModuleId, mConnectionHandler);
      IntMarshaller.Encode(__request.Writer, (int)FunctionID.CMSET_CLEAR_CALIBRATION_TARGET, mConnectionHandler);
      HalftoneSheetSideMarshaller.Encode(__request.Writer, halftoneSheetSide, mConnectionHandler, mBrokers);
      ByteStream __response = mConnectionHandler.Send(__request, true);
      mConnectionHandler.Free(__response);
      System.GC.KeepAlive(this);
    }

    /// <summary>
    /// Mirror of ClearCalibrationTarget under the clear-calibration function id, with the same
    /// request and the same unchecked response.
    /// </summary>
    public void ClearCalibration(HalftoneSheetSide halftoneSheetSide)
    {
      int __size = 9; // total size: 9(+ variable payload)
      __size += HalftoneSheetSideMarshaller.SizeOf(halftoneSheetSide);
      ByteStream __request = mConnectionHandler.Allocate(__size);
      IntMarshaller.Encode(__request.Writer, StubId, mConnectionHandler);
      ByteMarshaller.Encode(__request.Writer, mModuleId, mConnectionHandler);
      IntMarshaller.Encode(__request.Writer, (int)FunctionID.CMSET_CLEAR_CALIBRATION, mConnectionHandler);
      HalftoneSheetSideMarshaller.Encode(__request.Writer, halftoneSheetSide, mConnectionHandler, mBrokers);
      ByteStream __response = mConnectionHandler.Send(__request, true);
      mConnectionHandler.Free(__response);
      System.GC.KeepAlive(this);
    }

    /// <summary>
    /// Keyed by a halftone string instead of a sheet side, unlike the calibration calls. The reply
    /// decodes into curve settings through the brokers.
    /// </summary>
    public CmykCurveSettings GetAdjustment(string halftone)
    {
      int __size = 9; // total size: 9(+ variable payload)
      __size += StringMarshaller.SizeOf(halftone);
      ByteStream __request = mConnectionHandler.Allocate(__size);
      IntMarshaller.Encode(__request.Writer, StubId, mConnectionHandler);
      ByteMarshaller.Encode(__request.Writer, mModuleId, mConnectionHandler);
      IntMarshaller.Encode(__request.Writer, (int)FunctionID.CMSET_GET_ADJUSTMENT, mConnectionHandler);
      StringMarshaller.Encode(__request.Writer, halftone, mConnectionHandler);
      ByteStream __response = mConnectionHandler.Send(__request, true);
      Dus.Assert(__response != null, "The connection was lost unexpectedly during method call but 'CMSet.GetAdjustment' has a return value or out params!", "DUS", "C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\CMSetProxy.cs", 373, "GetAdjustment");
      var __result = CmykCurveSettingsMarshaller.Decode(__response.Reader, mConnectionHandler, mBrokers);
      mConnectionHandler.Free(__response);
      System.GC.KeepAlive(this);
      return __result;
    }

    /// <summary>
    /// The largest request: after the header come the sheet side, two optional curve sets and two
    /// flags, in that order. Each part's size is summed before one Allocate, and the reply decodes
    /// into combined curves.
    /// </summary>
    public CMYKCurves GetCombined(HalftoneSheetSide halftoneSheetSide,
      OptionalCMYKCurves jobCurves,
      OptionalCMYKCurves inkCurves,
      bool disableMediaCalibrationCurve,
      bool disableMediaAdjustmentCurve)
    {
      int __size = 9; // total size: 9(+ variable payload)
      __size += HalftoneSheetSideMarshaller.SizeOf(halftoneSheetSide);
      __size += OptionalCMYKCurvesMarshaller.SizeOf(jobCurves);
      __size += OptionalCMYKCurvesMarshaller.SizeOf(inkCurves);
      // Each flag's size is taken from the bool marshaller rather than assumed, so the total stays
      // consistent with what Encode writes.
      __size += BoolMarshaller.SizeOf(disableMediaCalibrationCurve);
      __size += BoolMarshaller.SizeOf(disableMediaAdjustmentCurve);
      ByteStream __request = mConnectionHandler.Allocate(__size);
      IntMarshaller.Encode(__request.Writer, StubId, mConnectionHandler);
      ByteMarshaller.Encode(__request.Writer, mModuleId, mConnectionHandler);
      IntMarshaller.Encode(__request.Writer, (int)FunctionID.CMSET_GET_COMBINED, mConnectionHandler);
      HalftoneSheetSideMarshaller.Encode(__request.Writer, halftoneSheetSide, mConnectionHandler, mBrokers);
      // Job curves are written before ink curves. Both have the same type, so swapping these two
      // lines would silently swap their meaning for the peer.
      OptionalCMYKCurvesMarshaller.Encode(__request.Writer, jobCurves, mConnectionHandler, mBrokers);
      OptionalCMYKCurvesMarshaller.Encode(__request.Writer, inkCurves, mConnectionHandler, mBrokers);
      BoolMarshaller.Encode(__request.Writer, disableMediaCalibrationCurve, mConnectionHandler);
      BoolMarshaller.Encode(__request.Writer, disableMediaAdjustmentCurve, mConnectionHandler);
      ByteStream __response = mConnectionHandler.Send(__request, true);
      Dus.Assert(__response != null, "The connection was lost unexpectedly during method call but 'CMSet.GetCombined' has a return value or out params!", "DUS", "C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\CMSetProxy.cs", 402, "GetCombined");
      var __result = CMYKCurvesMarshaller.Decode(__response.Reader, mConnectionHandler, mBrokers);
      mConnectionHandler.Free(__response);
      System.GC.KeepAlive(this);
      return __result;
    }

    /// <summary>
    /// Header-only request. The reply is read back as a single int.
    /// </summary>
    public int GetCalibrationInterval()
    {
      int __size = 9; // total size: 9(+ variable payload)
      ByteStream __request = mConnectionHandler.Allocate(__size);
      IntMarshaller.Encode(__request.Writer, StubId, mConnectionHandler);
      ByteMarshaller.Encode(__request.Writer, mModuleId, mConnectionHandler);
      IntMarshaller.Encode(__request.Writer, (int)FunctionID.CMSET_GET_CALIBRATION_INTERVAL, mConnectionHandler);
      ByteStream __response = mConnectionHandler.Send(__request, true);
      Dus.Assert(__response != null, "The connection was lost unexpectedly during method call but 'CMSet.GetCalibrationInterval' has a return value or out params!", "DUS", "C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\CMSetProxy.cs", 421, "GetCalibrationInterval");
      var __result = IntMarshaller.Decode(__response.Reader, mConnectionHandler);
      mConnectionHandler.Free(__response);
      System.GC.KeepAlive(this);
      return __result;
    }

    /// <summary>
    /// The interval value is sized and encoded by the int marshaller after the header, and no reply
    /// value is read.
    /// </summary>
    public void SetCalibrationInterval(int setCalibrationInterval)
    {
      int __size = 9; // total size: 9(+ variable payload)
      __size += IntMarshaller.SizeOf(setCalibrationInterval);
      ByteStream __request = mConnectionHandler.Allocate(__size);
      IntMarshaller.Encode(__request.Writer, StubId, mConnectionHandler);
      ByteMarshaller.Encode(__request.Writer, mModuleId, mConnectionHandler);
      IntMarshaller.Encode(__request.Writer, (int)FunctionID.CMSET_SET_CALIBRATION_INTERVAL, mConnectionHandler);
      IntMarshaller.Encode(__request.Writer, setCalibrationInterval, mConnectionHandler);
      ByteStream __response = mConnectionHandler.Send(__request, true);
      mConnectionHandler.Free(__response);
      System.GC.KeepAlive(this);
    }

    /// <summary>
    /// Halftone string first, then the curve settings through the brokers. This is the write
    /// counterpart of GetAdjustment and is keyed the same way.
    /// </summary>
    public void SetAdjustment(string halftone,
      CmykCurveSettings cmykCurveSettings)
    {
      int __size = 9; // total size: 9(+ variable payload)
      __size += StringMarshaller.SizeOf(halftone);
      __size += CmykCurveSettingsMarshaller.SizeOf(cmykCurveSettings);
      ByteStream __request = mConnectionHandler.Allocate(__size);
      IntMarshaller.Encode(__request.Writer, StubId, mConnectionHandler);
      ByteMarshaller.Encode(__request.Writer, mModuleId, mConnectionHandler);
      IntMarshaller.Encode(__request.Writer, (int)FunctionID.CMSET_SET_ADJUSTMENT, mConnectionHandler);
      StringMarshaller.Encode(__request.Writer, halftone, mConnectionHandler);
      CmykCurveSettingsMarshaller.Encode(__request.Writer, cmykCurveSettings, mConnectionHandler, mBrokers);
      ByteStream __response = mConnectionHandler.Send(__request, true);
      mConnectionHandler.Free(__response);
      System.GC.KeepAlive(this);
    }

    /// <summary>
    /// Sends only the halftone key. As with the other clear calls, the response is freed without a
    /// null check.
    /// </summary>
    public void ClearAdjustment(string halftone)
    {
      int __size = 9; // total size: 9(+ variable payload)
      __size += StringMarshaller.SizeOf(halftone);
      ByteStream __request = mConnectionHandler.Allocate(__size);
      IntMarshaller.Encode(__request.Writer, StubId, mConnectionHandler);
      ByteMarshaller.Encode(__request.Writer, mModuleId, mConnectionHandler);
      IntMarshaller.Encode(__request.Writer, (int)FunctionID.CMSET_CLEAR_ADJUSTMENT, mConnectionHandler);
      StringMarshaller.Encode(__request.Writer, halftone, mConnectionHandler);
      ByteStream __response = mConnectionHandler.Send(__request, true);
      mConnectionHandler.Free(__response);
      System.GC.KeepAlive(this);
    }

    /// <summary>
    /// Header-only request with a bool reply, like IsFactoryInstalled but under its own function
    /// id.
    /// </summary>
    public bool IsG7()
    {
      int __size = 9; // total size: 9(+ variable payload)
      ByteStream __request = mConnectionHandler.Allocate(__size);
      IntMarshaller.Encode(__request.Writer, StubId, mConnectionHandler);
      ByteMarshaller.Encode(__request.Writer, mModuleId, mConnectionHandler);
      IntMarshaller.Encode(__request.Writer, (int)FunctionID.CMSET_IS_G7, mConnectionHandler);
      ByteStream __response = mConnectionHandler.Send(__request, true);
      Dus.Assert(__response != null, "The connection was lost unexpectedly during method call but 'CMSet.IsG7' has a return value or out params!", "DUS", "C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\CMSetProxy.cs", 496, "IsG7");
      var __result = BoolMarshaller.Decode(__response.Reader, mConnectionHandler);
      mConnectionHandler.Free(__response);
      System.GC.KeepAlive(this);
      return __result;
    }

    /// <summary>
    /// The flag is the only argument, sized and encoded by the bool marshaller after the header.
    /// </summary>
    public void SetG7(bool isG7)
    {
      int __size = 9; // total size: 9(+ variable payload)
      __size += BoolMarshaller.SizeOf(isG7);
      ByteStream __request = mConnectionHandler.Allocate(__size);
      IntMarshaller.Encode(__request.Writer, StubId, mConnectionHandler);
      ByteMarshaller.Encode(__request.Writer, mModuleId, mConnectionHandler);
      IntMarshaller.Encode(__request.Writer, (int)FunctionID.CMSET_SET_G7, mConnectionHandler);
      BoolMarshaller.Encode(__request.Writer, isG7, mConnectionHandler);
      ByteStream __response = mConnectionHandler.Send(__request, true);
      mConnectionHandler.Free(__response);
      System.GC.KeepAlive(this);
    }

    /// <summary>
    /// Header-only request. The bool reply can be checked before GetMediaForCalibration, and the
    /// proxy itself does not link the two calls.
    /// </summary>
    public bool HasMediaForCalibration()
    {
      int __size = 9; // total size: 9(+ variable payload)
      ByteStream __request = mConnectionHandler.Allocate(__size);
      IntMarshaller.Encode(__request.Writer, StubId, mConnectionHandler);
      ByteMarshaller.Encode(__request.Writer, mModuleId, mConnectionHandler);
      IntMarshaller.Encode(__request.Writer, (int)FunctionID.CMSET_HAS_MEDIA_FOR_CALIBRATION, mConnectionHandler);
      ByteStream __response = mConnectionHandler.Send(__request, true);
      Dus.Assert(__response != null, "The connection was lost unexpectedly during method call but 'CMSet.HasMediaForCalibration' has a return value or out params!", "DUS", "C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\CMSetProxy.cs", 533, "HasMediaForCalibration");
      var __result = BoolMarshaller.Decode(__response.Reader, mConnectionHandler);
      mConnectionHandler.Free(__response);
      System.GC.KeepAlive(this);
      return __result;
    }

    /// <summary>
    /// Header-only request whose reply decodes into a media specification through the brokers.
    /// </summary>
    public MediaSpecification GetMediaForCalibration()
    {
      int __size = 9; // total size: 9(+ variable payload)
      ByteStream __request = mConnectionHandler.Allocate(__size);
      IntMarshaller.Encode(__request.Writer, StubId, mConnectionHandler);
      ByteMarshaller.Encode(__request.Writer, mModuleId, mConnectionHandler);
      IntMarshaller.Encode(__request.Writer, (int)FunctionID.CMSET_GET_MEDIA_FOR_CALIBRATION, mConnectionHandler);
      ByteStream __response = mConnectionHandler.Send(__request, true);
      Dus.Assert(__response != null, "The connection was lost unexpectedly during method call but 'CMSet.GetMediaForCalibration' has a return value or out params!", "DUS", "C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\CMSetProxy.cs", 552, "GetMediaForCalibration");
      var __result = MediaSpecificationMarshaller.Decode(__response.Reader, mConnectionHandler, mBrokers);
      mConnectionHandler.Free(__response);
      System.GC.KeepAlive(this);
      return __result;
    }

    /// <summary>
    /// The media specification is sized and encoded through the brokers after the header. No reply
    /// value is read.
    /// </summary>
    public void SetMediaForCalibration(MediaSpecification mediaForCalibration)
    {
      int __size = 9; // total size: 9(+ variable payload)
      __size += MediaSpecificationMarshaller.SizeOf(mediaForCalibration);
      ByteStream __request = mConnectionHandler.Allocate(__size);
      IntMarshaller.Encode(__request.Writer, StubId, mConnectionHandler);
      ByteMarshaller.Encode(__request.Writer, mModuleId, mConnectionHandler);
      IntMarshaller.Encode(__request.Writer, (int)FunctionID.CMSET_SET_MEDIA_FOR_CALIBRATION, mConnectionHandler);
      MediaSpecificationMarshaller.Encode(__request.Writer, mediaForCalibration, mConnectionHandler, mBrokers);
      ByteStream __response = mConnectionHandler.Send(__request, true);
      mConnectionHandler.Free(__response);
      System.GC.KeepAlive(this);
    }

    /// <summary>
    /// Header-only request with no arguments and no reply value, the smallest call in the proxy
    /// apart from the release message.
    /// </summary>
    public void ClearMediaForCalibration()
    {
      int __size = 9; // total size: 9(+ variable payload)
      ByteStream __request = mConnectionHandler.Allocate(__size);
      IntMarshaller.Encode(__request.Writer, StubId, mConnectionHandler);
      ByteMarshaller.Encode(__request.Writer, mModuleId, mConnectionHandler);
      IntMarshaller.Encode(__request.Writer, (int)FunctionID.CMSET_CLEAR_MEDIA_FOR_CALIBRATION, mConnectionHandler);
      ByteStream __response = mConnectionHandler.Send(__request, true);
      mConnectionHandler.Free(__response);
      System.GC.KeepAlive(this);
    }

    /// <summary>
    /// Sheet-side request with a bool reply, paired with GetPurePaperwhiteCmyk the same way the
    /// calibration-target calls are paired.
    /// </summary>
    public bool HasPurePaperwhiteCmyk(HalftoneSheetSide halftoneSheetSide)
    {
      int __size = 9; // total size: 9(+ variable payload)
      __size += HalftoneSheetSideMarshaller.SizeOf(halftoneSheetSide);
      ByteStream __request = mConnectionHandler.Allocate(__size);
      IntMarshaller.Encode(__request.Writer, StubId, mConnectionHandler);
      ByteMarshaller.Encode(__request.Writer, mModuleId, mConnectionHandler);
      IntMarshaller.Encode(__request.Writer, (int)FunctionID.CMSET_HAS_PURE_PAPERWHITE_CMYK, mConnectionHandler);
      HalftoneSheetSideMarshaller.Encode(__request.Writer, halftoneSheetSide, mConnectionHandler, mBrokers);
      ByteStream __response = mConnectionHandler.Send(__request, true);
      Dus.Assert(__response != null, "The connection was lost unexpectedly during method call but 'CMSet.HasPurePaperwhiteCmyk' has a return value or out params!", "DUS", "C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\CMSetProxy.cs", 607, "HasPurePaperwhiteCmyk");
      var __result = BoolMarshaller.Decode(__response.Reader, mConnectionHandler);
      mConnectionHandler.Free(__response);
      System.GC.KeepAlive(this);
      return __result;
    }

    /// <summary>
    /// The sheet side selects what the peer returns, and the reply decodes into paperwhite values
    /// through the brokers.
    /// </summary>
    public PurePaperwhiteCmyk GetPurePaperwhiteCmyk(HalftoneSheetSide halftoneSheetSide)
    {
      int __size = 9; // total size: 9(+ variable payload)
      __size += HalftoneSheetSideMarshaller.SizeOf(halftoneSheetSide);
      ByteStream __request = mConnectionHandler.Allocate(__size);
      IntMarshaller.Encode(__request.Writer, StubId, mConnectionHandler);
      ByteMarshaller.Encode(__request.Writer, mModuleId, mConnectionHandler);
      IntMarshaller.Encode(__request.Writer, (int)FunctionID.CMSET_GET_PURE_PAPERWHITE_CMYK, mConnectionHandler);
      HalftoneSheetSideMarshaller.Encode(__request.Writer, halftoneSheetSide, mConnectionHandler, mBrokers);
      ByteStream __response = mConnectionHandler.Send(__request, true);
      Dus.Assert(__response != null, "The connection was lost unexpectedly during method call but 'CMSet.GetPurePaperwhiteCmyk' has a return value or out params!", "DUS", "C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\CMSetProxy.cs", 628, "GetPurePaperwhiteCmyk");
      var __result = PurePaperwhiteCmykMarshaller.Decode(__response.Reader, mConnectionHandler, mBrokers);
      mConnectionHandler.Free(__response);
      System.GC.KeepAlive(this);
      return __result;
    }

    /// <summary>
    /// Sheet side first, then the measurements. Both sizes are summed before allocation, and both
    /// values are encoded through the brokers.
    /// </summary>
    public void SetPurePaperwhiteCmyk(HalftoneSheetSide halftoneSheetSide,
      PurePaperwhiteCmyk measurements)
    {
      int __size = 9; // total size: 9(+ variable payload)
      __size += HalftoneSheetSideMarshaller.SizeOf(halftoneSheetSide);
      __size += PurePaperwhiteCmykMarshaller.SizeOf(measurements);
      ByteStream __request = mConnectionHandler.Allocate(__size);
      IntMarshaller.Encode(__request.Writer, StubId, mConnectionHandler);
      ByteMarshaller.Encode(__request.Writer, mModuleId, mConnectionHandler);
      IntMarshaller.Encode(__request.Writer, (int)FunctionID.CMSET_SET_PURE_PAPERWHITE_CMYK, mConnectionHandler);
      HalftoneSheetSideMarshaller.Encode(__request.Writer, halftoneSheetSide, mConnectionHandler, mBrokers);
      PurePaperwhiteCmykMarshaller.Encode(__request.Writer, measurements, mConnectionHandler, mBrokers);
      ByteStream __response = mConnectionHandler.Send(__request, true);
      mConnectionHandler.Free(__response);
      // As in every call, KeepAlive comes after the response is freed, so the proxy outlives the
      // whole round trip.
      System.GC.KeepAlive(this);
    }
  }
}
