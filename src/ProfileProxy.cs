namespace Ixvera.IFace.Colori
{
  using System;
  using System.Collections.Generic;
  using System.IO;
  using Ixvera.IFace.Printqualitysettings;
  using Ixvera.Proglibs.Dus;
  using Ixvera.Proglibs.Ipc2;

  internal class ProfileProxy : IProfile, IProxy
  {
    #region Interface IDisposable
    /// <summary>
    /// Runs for proxies that were never released explicitly. An exception escaping a finalizer ends
    /// the process, so any failure while scheduling the release is swallowed.
    /// </summary>
    ~ProfileProxy()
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
      {
      }
    }
    #endregion
    #region Interface IProxy
    /// <summary>
    /// The body runs once. The flag is tested and set under the lock, so a second call, or the
    /// finalizer's task racing an explicit call, returns at once and the count is never sent twice.
    /// </summary>
    public void ReleaseReferences()
    {
      lock (this)
      {
        if (mDisposed) return;
        mDisposed = true;
      }
      // The proxy is removed from the handler even when disconnected, so a later decode of the
      // same stub id builds a new proxy with a count of one.
      // Before the count is read: the handler raises a reused proxy's count under its own lock,
      // which RemoveProxy takes, so no reference joins the count after it is sent.
      mConnectionHandler.RemoveProxy(StubId);

      // Tell the server to delete it's reference count by the amount of references
      // we have added up here.
      if (mConnectionHandler.IsConnected)
      {
        // 13 bytes: the same 9-byte header the method calls use, plus 4 for the count.
        ByteStream  data = mConnectionHandler.Allocate(13);
        BinaryWriter toSend = data.Writer;
        // Same header layout as the method calls, so the stub's Receive finds the function id in
        // the same place.
        IntMarshaller.Encode(toSend, StubId, mConnectionHandler);
        ByteMarshaller.Encode(toSend, mModuleId, mConnectionHandler);
        IntMarshaller.Encode(toSend, (int) FunctionID.PROFILE__REMOVE_REF, mConnectionHandler);
        // The stub subtracts this amount, e.g. 3 for a proxy that was decoded once and then reused
        // twice.
        IntMarshaller.Encode(toSend, mReferenceCount, mConnectionHandler);
        // The stub answers remove-ref with an empty buffer, so the reply is only freed.
        ByteStream reply = mConnectionHandler.Send(data, true);
        mConnectionHandler.Free(reply);
      }
    }

    /// <summary>
    /// The lock keeps two increases from interleaving. Each call adds one unit to the amount
    /// ReleaseReferences later returns.
    /// </summary>
    public void IncreaseReferenceCount()
    {
      lock (this)
      {
        mReferenceCount += 1;
      }
    }

    /// <summary>
    /// Written first in every request. ProfileStub.Receive starts reading after it, at the module
    /// byte.
    /// </summary>
    public int StubId { get; }
    #endregion

    /// <summary>
    /// The count starts at one for the decode that created this proxy. The module byte is looked up
    /// once, by the same name the stub uses.
    /// </summary>
    internal ProfileProxy(int stubId, ConnectionHandler connectionHandler, IInterfaceBrokers brokers)
    {
      StubId = stubId;
      mConnectionHandler = connectionHandler;
      mBrokers = brokers;
      mModuleId = mConnectionHandler.GetModuleId("colori");
    }
        /// <summary>
        /// Every call follows one pattern: allocate a buffer for header plus arguments, and write
        /// stub id, module byte and function id, then the arguments. Then send, decode the reply
        /// and free it.
        /// </summary>
        public bool IsFactoryInstalled() 
        {
          // 9 = 4-byte stub id + 1-byte module id + 4-byte function id.
          int totalSize = 9;
          ByteStream  data   = mConnectionHandler.Allocate(totalSize);
          BinaryWriter toSend = data.Writer;
          IntMarshaller.Encode(toSend, StubId, mConnectionHandler);
          ByteMarshaller.Encode(toSend, mModuleId, mConnectionHandler);
          IntMarshaller.Encode(toSend, (int) FunctionID.PROFILE_IS_FACTORY_INSTALLED, mConnectionHandler);
          ByteStream reply = mConnectionHandler.Send(data, true);
          // A null reply means the connection dropped. Because there is a return value to decode,
          // this is asserted rather than tolerated.
          Dus.Assert(reply != null, "The connection was lost unexpectedly during method call but 'Profile.IsFactoryInstalled' has a return value or out params!");
          bool returnValue;
          BinaryReader toRead = reply.Reader;
          returnValue = BoolMarshaller.Decode(toRead, mConnectionHandler);
          // The reply buffer goes back to the handler once the value is decoded, and must not be
          // read afterwards.
          mConnectionHandler.Free(reply);
          // Keeps this proxy reachable until the reply has been handled. Otherwise the finalizer
          // could queue a release of the remote reference while the call is still in flight.
          GC.KeepAlive(this);
          return returnValue; 
        }

      
        /// <summary>
        /// Same pattern as IsFactoryInstalled; only the function id and the reply marshaller
        /// differ.
        /// </summary>
        public ProfileClass GetProfileClass() 
        {
          int totalSize = 9;
          ByteStream  data   = mConnectionHandler.Allocate(totalSize);
          BinaryWriter toSend = data.Writer;
          IntMarshaller.Encode(toSend, StubId, mConnectionHandler);
          ByteMarshaller.Encode(toSend, mModuleId, mConnectionHandler);
          IntMarshaller.Encode(toSend, (int) FunctionID.PROFILE_GET_PROFILE_CLASS, mConnectionHandler);
          ByteStream reply = mConnectionHandler.Send(data, true);
          Dus.Assert(reply != null, "The connection was lost unexpectedly during method call but 'Profile.GetProfileClass' has a return value or out params!");
          ProfileClass returnValue;
          BinaryReader toRead = reply.Reader;
          returnValue = ProfileClassMarshaller.Decode(toRead, mConnectionHandler);
          mConnectionHandler.Free(reply);
          GC.KeepAlive(this);
          return returnValue; 
        }

      
        public InputProfile GetInputProfile() 
        {
          int totalSize = 9;
          ByteStream  data   = mConnectionHandler.Allocate(totalSize);
          BinaryWriter toSend = data.Writer;
          IntMarshaller.Encode(toSend, StubId, mConnectionHandler);
          ByteMarshaller.Encode(toSend, mModuleId, mConnectionHandler);
          IntMarshaller.Encode(toSend, (int) FunctionID.PROFILE_GET_INPUT_PROFILE, mConnectionHandler);
          ByteStream reply = mConnectionHandler.Send(data, true);
          Dus.Assert(reply != null, "The connection was lost unexpectedly during method call but 'Profile.GetInputProfile' has a return value or out params!");
          InputProfile returnValue;
          BinaryReader toRead = reply.Reader;
          returnValue = InputProfileMarshaller.Decode(toRead, mConnectionHandler, mBrokers);
          mConnectionHandler.Free(reply);
          GC.KeepAlive(this);
          return returnValue; 
        }

      
        /// <summary>
        /// Setters add each argument's SizeOf to the header so the buffer fits the whole request.
        /// The argument is written after the function id, where the stub decodes it.
        /// </summary>
        public bool SetInputProfile(InputProfile inputProfile) 
        {
          int totalSize = 9;
          totalSize += InputProfileMarshaller.SizeOf(inputProfile);
          ByteStream  data   = mConnectionHandler.Allocate(totalSize);
          BinaryWriter toSend = data.Writer;
          IntMarshaller.Encode(toSend, StubId, mConnectionHandler);
          ByteMarshaller.Encode(toSend, mModuleId, mConnectionHandler);
          IntMarshaller.Encode(toSend, (int) FunctionID.PROFILE_SET_INPUT_PROFILE, mConnectionHandler);
          InputProfileMarshaller.Encode(toSend, inputProfile, mConnectionHandler, mBrokers);
          ByteStream reply = mConnectionHandler.Send(data, true);
          Dus.Assert(reply != null, "The connection was lost unexpectedly during method call but 'Profile.SetInputProfile' has a return value or out params!");
          bool returnValue;
          BinaryReader toRead = reply.Reader;
          returnValue = BoolMarshaller.Decode(toRead, mConnectionHandler);
          mConnectionHandler.Free(reply);
          GC.KeepAlive(this);
          return returnValue; 
        }

      
        public OutputProfile GetOutputProfile() 
        {
          int totalSize = 9;
          ByteStream  data   = mConnectionHandler.Allocate(totalSize);
          BinaryWriter toSend = data.Writer;
          IntMarshaller.Encode(toSend, StubId, mConnectionHandler);
          ByteMarshaller.Encode(toSend, mModuleId, mConnectionHandler);
          IntMarshaller.Encode(toSend, (int) FunctionID.PROFILE_GET_OUTPUT_PROFILE, mConnectionHandler);
          ByteStream reply = mConnectionHandler.Send(data, true);
          Dus.Assert(reply != null, "The connection was lost unexpectedly during method call but 'Profile.GetOutputProfile' has a return value or out params!");
          OutputProfile returnValue;
          BinaryReader toRead = reply.Reader;
          returnValue = OutputProfileMarshaller.Decode(toRead, mConnectionHandler, mBrokers);
          mConnectionHandler.Free(reply);
          GC.KeepAlive(this);
          return returnValue; 
        }

      
        public bool SetOutputProfile(OutputProfile outputProfile) 
        {
          int totalSize = 9;
          totalSize += OutputProfileMarshaller.SizeOf(outputProfile);
          ByteStream  data   = mConnectionHandler.Allocate(totalSize);
          BinaryWriter toSend = data.Writer;
          IntMarshaller.Encode(toSend, StubId, mConnectionHandler);
          ByteMarshaller.Encode(toSend, mModuleId, mConnectionHandler);
          IntMarshaller.Encode(toSend, (int) FunctionID.PROFILE_SET_OUTPUT_PROFILE, mConnectionHandler);
          OutputProfileMarshaller.Encode(toSend, outputProfile, mConnectionHandler, mBrokers);
          ByteStream reply = mConnectionHandler.Send(data, true);
          Dus.Assert(reply != null, "The connection was lost unexpectedly during method call but 'Profile.SetOutputProfile' has a return value or out params!");
          bool returnValue;
          BinaryReader toRead = reply.Reader;
          returnValue = BoolMarshaller.Decode(toRead, mConnectionHandler);
          mConnectionHandler.Free(reply);
          GC.KeepAlive(this);
          return returnValue; 
        }

      
        /// <summary>
        /// Nothing is cached: each call asks the stub again and decodes a fresh string.
        /// </summary>
        public string GetName() 
        {
          int totalSize = 9;
          ByteStream  data   = mConnectionHandler.Allocate(totalSize);
          BinaryWriter toSend = data.Writer;
          IntMarshaller.Encode(toSend, StubId, mConnectionHandler);
          ByteMarshaller.Encode(toSend, mModuleId, mConnectionHandler);
          IntMarshaller.Encode(toSend, (int) FunctionID.PROFILE_GET_NAME, mConnectionHandler);
          ByteStream reply = mConnectionHandler.Send(data, true);
          Dus.Assert(reply != null, "The connection was lost unexpectedly during method call but 'Profile.GetName' has a return value or out params!");
          string returnValue;
          BinaryReader toRead = reply.Reader;
          returnValue = StringMarshaller.Decode(toRead, mConnectionHandler);
          mConnectionHandler.Free(reply);
          GC.KeepAlive(this);
          return returnValue; 
        }

      
        /// <summary>
        /// With no return value, the reply is neither checked nor read, only handed back to Free.
        /// </summary>
        public void SetName(string name) 
        {
          int totalSize = 9;
          // The buffer grows by the string's encoded length as StringMarshaller.SizeOf reports it.
          totalSize += StringMarshaller.SizeOf(name);
          ByteStream  data   = mConnectionHandler.Allocate(totalSize);
          BinaryWriter toSend = data.Writer;
          IntMarshaller.Encode(toSend, StubId, mConnectionHandler);
          ByteMarshaller.Encode(toSend, mModuleId, mConnectionHandler);
          IntMarshaller.Encode(toSend, (int) FunctionID.PROFILE_SET_NAME, mConnectionHandler);
          // The name goes after the header, where the stub's PROFILE_SET_NAME case reads it.
          StringMarshaller.Encode(toSend, name, mConnectionHandler);
          ByteStream reply = mConnectionHandler.Send(data, true);
          mConnectionHandler.Free(reply);
          GC.KeepAlive(this);
        }

      
        public string GetDescription() 
        {
          int totalSize = 9;
          ByteStream  data   = mConnectionHandler.Allocate(totalSize);
          BinaryWriter toSend = data.Writer;
          IntMarshaller.Encode(toSend, StubId, mConnectionHandler);
          ByteMarshaller.Encode(toSend, mModuleId, mConnectionHandler);
          IntMarshaller.Encode(toSend, (int) FunctionID.PROFILE_GET_DESCRIPTION, mConnectionHandler);
          ByteStream reply = mConnectionHandler.Send(data, true);
          Dus.Assert(reply != null, "The connection was lost unexpectedly during method call but 'Profile.GetDescription' has a return value or out params!");
          string returnValue;
          BinaryReader toRead = reply.Reader;
          returnValue = StringMarshaller.Decode(toRead, mConnectionHandler);
          mConnectionHandler.Free(reply);
          GC.KeepAlive(this);
          return returnValue; 
        }

      
        public void SetDescription(string description) 
        {
          int totalSize = 9;
          totalSize += StringMarshaller.SizeOf(description);
          ByteStream  data   = mConnectionHandler.Allocate(totalSize);
          BinaryWriter toSend = data.Writer;
          IntMarshaller.Encode(toSend, StubId, mConnectionHandler);
          ByteMarshaller.Encode(toSend, mModuleId, mConnectionHandler);
          IntMarshaller.Encode(toSend, (int) FunctionID.PROFILE_SET_DESCRIPTION, mConnectionHandler);
          StringMarshaller.Encode(toSend, description, mConnectionHandler);
          ByteStream reply = mConnectionHandler.Send(data, true);
          mConnectionHandler.Free(reply);
          GC.KeepAlive(this);
        }

      
        /// <summary>
        /// Lab is written before the intent, and ProfileStub.Receive decodes them in that order.
        /// Swapping either side corrupts both values.
        /// </summary>
        public List<int> CalculateDeviceColor(Lab lab, RenderingIntent intent) 
        {
          int totalSize = 9;
          totalSize += LabMarshaller.SizeOf(lab);
          totalSize += RenderingIntentMarshaller.SizeOf(intent);
          ByteStream  data   = mConnectionHandler.Allocate(totalSize);
          BinaryWriter toSend = data.Writer;
          IntMarshaller.Encode(toSend, StubId, mConnectionHandler);
          ByteMarshaller.Encode(toSend, mModuleId, mConnectionHandler);
          IntMarshaller.Encode(toSend, (int) FunctionID.PROFILE_CALCULATE_DEVICE_COLOR, mConnectionHandler);
          LabMarshaller.Encode(toSend, lab, mConnectionHandler, mBrokers);
          RenderingIntentMarshaller.Encode(toSend, intent, mConnectionHandler);
          ByteStream reply = mConnectionHandler.Send(data, true);
          Dus.Assert(reply != null, "The connection was lost unexpectedly during method call but 'Profile.CalculateDeviceColor' has a return value or out params!");
          List<int> returnValue;
          BinaryReader toRead = reply.Reader;
          returnValue = DeviceColorMarshaller.Decode(toRead, mConnectionHandler, mBrokers);
          mConnectionHandler.Free(reply);
          GC.KeepAlive(this);
          return returnValue; 
        }

      
        /// <summary>
        /// Converts the whole Lab list in a single round trip. The reply is decoded as a list of
        /// device colors by DeviceColorListMarshaller.
        /// </summary>
        public List<List<int>> CalculateDeviceColors(List<Lab> labList) 
        {
          int totalSize = 9;
          totalSize += LabListMarshaller.SizeOf(labList);
          ByteStream  data   = mConnectionHandler.Allocate(totalSize);
          BinaryWriter toSend = data.Writer;
          IntMarshaller.Encode(toSend, StubId, mConnectionHandler);
          ByteMarshaller.Encode(toSend, mModuleId, mConnectionHandler);
          IntMarshaller.Encode(toSend, (int) FunctionID.PROFILE_CALCULATE_DEVICE_COLORS, mConnectionHandler);
          LabListMarshaller.Encode(toSend, labList, mConnectionHandler, mBrokers);
          ByteStream reply = mConnectionHandler.Send(data, true);
          Dus.Assert(reply != null, "The connection was lost unexpectedly during method call but 'Profile.CalculateDeviceColors' has a return value or out params!");
          List<List<int>> returnValue;
          BinaryReader toRead = reply.Reader;
          returnValue = DeviceColorListMarshaller.Decode(toRead, mConnectionHandler, mBrokers);
          mConnectionHandler.Free(reply);
          GC.KeepAlive(this);
          return returnValue; 
        }

      
        /// <summary>
        /// The reverse direction of CalculateDeviceColor. Device color and then intent are written,
        /// in the order the stub reads them, and a Lab comes back.
        /// </summary>
        public Lab CalculateLab(List<int> deviceColor, RenderingIntent intent) 
        {
          int totalSize = 9;
          totalSize += DeviceColorMarshaller.SizeOf(deviceColor);
          totalSize += RenderingIntentMarshaller.SizeOf(intent);
          ByteStream  data   = mConnectionHandler.Allocate(totalSize);
          BinaryWriter toSend = data.Writer;
          IntMarshaller.Encode(toSend, StubId, mConnectionHandler);
          ByteMarshaller.Encode(toSend, mModuleId, mConnectionHandler);
          IntMarshaller.Encode(toSend, (int) FunctionID.PROFILE_CALCULATE_LAB, mConnectionHandler);
          DeviceColorMarshaller.Encode(toSend, deviceColor, mConnectionHandler, mBrokers);
          RenderingIntentMarshaller.Encode(toSend, intent, mConnectionHandler);
          ByteStream reply = mConnectionHandler.Send(data, true);
          Dus.Assert(reply != null, "The connection was lost unexpectedly during method call but 'Profile.CalculateLab' has a return value or out params!");
          Lab returnValue;
          BinaryReader toRead = reply.Reader;
          returnValue = LabMarshaller.Decode(toRead, mConnectionHandler, mBrokers);
          mConnectionHandler.Free(reply);
          GC.KeepAlive(this);
          return returnValue; 
        }

      /// <summary>
      /// Set once, under the lock in ReleaseReferences. The finalizer reads it without the lock
      /// only to skip a needless pool task.
      /// </summary>
      private bool mDisposed;

    /// <summary>
    /// Tracks this proxy by StubId until ReleaseReferences removes it.
    /// </summary>
    private         Ixvera.Proglibs.Ipc2.ConnectionHandler mConnectionHandler;
    private readonly IInterfaceBrokers mBrokers;
    /// <summary>
    /// Module byte sent after the stub id in every request, including remove-ref.
    /// </summary>
    private byte mModuleId;
    /// <summary>
    /// References to return on release: one for creation plus one per IncreaseReferenceCount. For
    /// example, 1 + 2 = 3 after two reuses, which the stub then subtracts.
    /// </summary>
    private int mReferenceCount = 1;
  }
}
