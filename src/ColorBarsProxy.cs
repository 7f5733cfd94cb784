using System;
using System.Collections.Generic;

using Ixvera.Proglibs.Ipc2;
using Ixvera.Proglibs.Dus;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// Class for the object containing multiple color bars.
    /// </summary>
    /// <summary>
    /// On the client the proxy object for a ColorBars object in the server.
    /// Do not use C-tors of this class; Use the marshalling methods in
    /// InterMediates.DotNet.ModuleCsharptoAll1.Receive to build both sides. This guarantees that your proxy
    /// and stub instance have a corresponding native C++ object.
    /// </summary>
    internal class ColorBarsProxy : IColorBars, IProxy
    {
        /// <summary>
        /// Determines if ReleaseReferences is called.
        /// </summary>
        bool mDisposed     = false;

        /// <summary>
        /// Connection to the server this proxy is associated with.
        /// </summary>
        private ConnectionHandler mConnectionHandler;
        /// <summary>
        /// Link to multi interface class for communication between multiple interfaces.
        /// </summary>
        private readonly IInterfaceBrokers mBrokers;
        /// <summary>
        /// The unique ID of the module which defines this interface
        /// </summary>
        private byte mModuleId;
        
        /// <summary>
        /// The unique ID for the native counterpart of this object. (Optimistically set
        /// to its final value on construction; see constructor.)
        /// </summary>
        public int StubId { get; private set; }

        /// <summary>
        /// Our count of the number of objects holding a reference to the
        /// remote.
        /// </summary>
        private int mReferenceCount  = 1;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="stubId">The unique, per ch, per interface ID.</param>
        /// <param name="connectionHandler">The connection handler.</param>
        /// <param name="brokers">The broker containing all interfaces.</param>
        internal ColorBarsProxy(int stubId, ConnectionHandler connectionHandler, IInterfaceBrokers brokers)
        {
            // StubId is the handle every outgoing message is addressed to; it must match the stub
            // the server created for this object, so it is fixed here and never changed
            // afterwards.
            StubId              = stubId;
            mConnectionHandler  = connectionHandler;
            mBrokers            = brokers;
            // The module ID is looked up once here and then written into every message header, so
            // a connection that registers the module under another name would route calls
            // elsewhere.
            mModuleId           = mConnectionHandler.GetModuleId(Defines.ModuleName);
        } // ColorBarsProxy


        /// <summary>
        /// Destructor. Call ReleaseReferences() if it hasn't already been called.
        /// </summary>
        ~ColorBarsProxy()
        {
            // The finalizer hands the release to the thread pool, so ReleaseReferences never
            // sends from the finalizer thread.
            try
            {
                // Destructors get called on all objects when the entire application is
                // shut down, and in that scenario releasing the remote references
                // separately is likely to do more harm than good. Release references
                // only if this object has somehow slipped through the cracks of active
                // object handling.
                if (!mDisposed)
                {
                    // Skipped once ReleaseReferences has run, so the remote count is decremented
                    // at most once per proxy.
                    System.Threading.Tasks.Task.Run(ReleaseReferences);
                }
            }
            catch (Exception) // Throwing in a destructor causes terrible problems, so just catch
            {                 // everything.
            }
        } // ~ColorBarsProxy

        /// <summary>
        /// Sends a message to the remote counterpart object, which reduces its reference
        /// count; if its reference count drops to 0, it is released.
        /// </summary>
        public void ReleaseReferences()
        {
            // Set before the send so that a throw inside the send still keeps the finalizer from
            // releasing a second time.
            lock(this)
            {
                if (mDisposed) return;
                mDisposed = true;
            }
            // Before the count is read: the handler raises a reused proxy's count under its own lock,
            // which RemoveProxy takes, so no reference joins the count after it is sent.
            mConnectionHandler.RemoveProxy(StubId);

            // Without a live connection no message is sent, but the proxy is still removed from
            // the handler's table above.
            if(mConnectionHandler.IsConnected) 
            {
                // 13 bytes, fixed: stub ID (4) + module ID (1) + method ID (4) + reference count
                // (4).
                ByteStream arguments = mConnectionHandler.Allocate(0 + 13);
                IntMarshaller.Encode(arguments.Writer, StubId, mConnectionHandler);
                ByteMarshaller.Encode(arguments.Writer, mModuleId, mConnectionHandler);
                // 263 must match the remove-ref case in ColorBarsStub.Receive; the stub reads the
                // count that follows and subtracts it.
                IntMarshaller.Encode(arguments.Writer, (int)FunctionID.COLORBARS__REMOVE_REF, mConnectionHandler);
                // All references gathered by IncreaseReferenceCount go in one message, so the stub
                // drops the whole amount at once, for example 3 after two extra marshals of the
                // same proxy.
                IntMarshaller.Encode(arguments.Writer, mReferenceCount, mConnectionHandler);

                // The reply is empty but is waited on, so the stub has applied the decrement
                // when this call returns.
                ByteStream answer = mConnectionHandler.Send(arguments, true);
                mConnectionHandler.Free(answer);
            }
        } // ReleaseReferences

        /// <summary>
        /// Increase the interal reference count. For use by marshaling
        /// code only.
        /// </summary>
        public void IncreaseReferenceCount()
        {
            // Marshalling threads may call this at the same time; the lock keeps increments from
            // being lost. ReleaseReferences reads the count without this lock.
            lock(this)
            {
                ++mReferenceCount;
            }
        } // IncreaseReferenceCount

        /// <summary>
        ///             Get one specific ColorBar.    </summary>
        public GetColorBarResult GetColorBar(string colorBarName)
        {
            // 9 header bytes: stub ID (4) + module ID (1) + method ID (4); the argument size is
            // added next.
            int argumentsSize = 0 + 9;
            argumentsSize += StringMarshaller.SizeOf(colorBarName);
            ByteStream arguments = mConnectionHandler.Allocate(argumentsSize);
            IntMarshaller.Encode(arguments.Writer, StubId, mConnectionHandler);
            ByteMarshaller.Encode(arguments.Writer, mModuleId, mConnectionHandler);
            IntMarshaller.Encode(arguments.Writer, (int)FunctionID.COLORBARS_GET_COLOR_BAR, mConnectionHandler);
            StringMarshaller.Encode(arguments.Writer, colorBarName, mConnectionHandler);
            ByteStream answer = mConnectionHandler.Send(arguments, true);
            // A null answer means the connection dropped; since a result must be decoded, this is
            // treated as an assertion failure and not as an empty result.
            Dus.Assert((answer != null), "The connection was lost unexpectedly during method call but 'ColorBars.GetColorBar' has a return value or out params!");
            GetColorBarResult result = GetColorBarResultMarshaller.Decode(answer.Reader, mConnectionHandler, mBrokers);
            mConnectionHandler.Free(answer);
            // Keeps the proxy reachable until the answer is decoded, so the finalizer cannot
            // release the remote object during the call.
            GC.KeepAlive(this);
            return result;
        } // GetColorBar

        /// <summary>
        ///             Reads and parses the copper file located at the path given.    </summary>
        public ParseColorBarResult ParseColorBar(string path)
        {
            // Same 9-byte header as GetColorBar, followed by the path string.
            int argumentsSize = 0 + 9;
            argumentsSize += StringMarshaller.SizeOf(path);
            ByteStream arguments = mConnectionHandler.Allocate(argumentsSize);
            IntMarshaller.Encode(arguments.Writer, StubId, mConnectionHandler);
            ByteMarshaller.Encode(arguments.Writer, mModuleId, mConnectionHandler);
            // 265 must match the parse case in ColorBarsStub.Receive; the path is sent as given
            // and read on the server side.
            IntMarshaller.Encode(arguments.Writer, (int)FunctionID.COLORBARS_PARSE_COLOR_BAR, mConnectionHandler);
            StringMarshaller.Encode(arguments.Writer, path, mConnectionHandler);
            ByteStream answer = mConnectionHandler.Send(arguments, true);
            Dus.Assert((answer != null), "The connection was lost unexpectedly during method call but 'ColorBars.ParseColorBar' has a return value or out params!");
            ParseColorBarResult result = ParseColorBarResultMarshaller.Decode(answer.Reader, mConnectionHandler, mBrokers);
            mConnectionHandler.Free(answer);
            GC.KeepAlive(this);
            return result;
        } // ParseColorBar

        /// <summary>
        ///             Add a new color bar to the set.    </summary>
        public AddBarResult AddColorBar(ColorBar colorBar)
        {
            // Header of 9 bytes plus the encoded size of the whole bar.
            int argumentsSize = 0 + 9;
            argumentsSize += ColorBarMarshaller.SizeOf(colorBar);
            ByteStream arguments = mConnectionHandler.Allocate(argumentsSize);
            IntMarshaller.Encode(arguments.Writer, StubId, mConnectionHandler);
            ByteMarshaller.Encode(arguments.Writer, mModuleId, mConnectionHandler);
            // Method 266; the stub decodes the bar with the same marshaller, so SizeOf and Encode
            // here must agree with that Decode.
            IntMarshaller.Encode(arguments.Writer, (int)FunctionID.COLORBARS_ADD_COLOR_BAR, mConnectionHandler);
            ColorBarMarshaller.Encode(arguments.Writer, colorBar, mConnectionHandler, mBrokers);
            ByteStream answer = mConnectionHandler.Send(arguments, true);
            Dus.Assert((answer != null), "The connection was lost unexpectedly during method call but 'ColorBars.AddColorBar' has a return value or out params!");
            AddBarResult result = AddBarResultMarshaller.Decode(answer.Reader, mConnectionHandler, mBrokers);
            mConnectionHandler.Free(answer);
            GC.KeepAlive(this);
            return result;
        } // AddColorBar

        /// <summary>
        ///             Update an already existing bar with new settings. Use this to add or remove color ramps/bars, modify the name, density computation, mode, or primaries.    </summary>
        public BarResultType UpdateColorBar(ColorBar colorBar)
        {
            // Header of 9 bytes plus the encoded size of the whole bar.
            int argumentsSize = 0 + 9;
            argumentsSize += ColorBarMarshaller.SizeOf(colorBar);
            ByteStream arguments = mConnectionHandler.Allocate(argumentsSize);
            IntMarshaller.Encode(arguments.Writer, StubId, mConnectionHandler);
            ByteMarshaller.Encode(arguments.Writer, mModuleId, mConnectionHandler);
            // Method 267. The answer is a plain enum, so its decoder takes no brokers.
            IntMarshaller.Encode(arguments.Writer, (int)FunctionID.COLORBARS_UPDATE_COLOR_BAR, mConnectionHandler);
            ColorBarMarshaller.Encode(arguments.Writer, colorBar, mConnectionHandler, mBrokers);
            ByteStream answer = mConnectionHandler.Send(arguments, true);
            Dus.Assert((answer != null), "The connection was lost unexpectedly during method call but 'ColorBars.UpdateColorBar' has a return value or out params!");
            BarResultType result = BarResultTypeMarshaller.Decode(answer.Reader, mConnectionHandler);
            mConnectionHandler.Free(answer);
            GC.KeepAlive(this);
            return result;
        } // UpdateColorBar

        /// <summary>
        ///             Remove the color bars given from the set; returns the result of the operation for each bar in the same order.    </summary>
        public List<BarResultType> RemoveColorBars(List<int> barsToRemove)
        {
            // Header of 9 bytes plus the encoded ID list.
            int argumentsSize = 0 + 9;
            argumentsSize += BarIdListMarshaller.SizeOf(barsToRemove);
            ByteStream arguments = mConnectionHandler.Allocate(argumentsSize);
            IntMarshaller.Encode(arguments.Writer, StubId, mConnectionHandler);
            ByteMarshaller.Encode(arguments.Writer, mModuleId, mConnectionHandler);
            IntMarshaller.Encode(arguments.Writer, (int)FunctionID.COLORBARS_REMOVE_COLOR_BARS, mConnectionHandler);
            BarIdListMarshaller.Encode(arguments.Writer, barsToRemove, mConnectionHandler, mBrokers);
            ByteStream answer = mConnectionHandler.Send(arguments, true);
            Dus.Assert((answer != null), "The connection was lost unexpectedly during method call but 'ColorBars.RemoveColorBars' has a return value or out params!");
            // The list comes back in the order of barsToRemove, one result per requested ID.
            List<BarResultType> result = BarResultTypeListMarshaller.Decode(answer.Reader, mConnectionHandler, mBrokers);
            mConnectionHandler.Free(answer);
            GC.KeepAlive(this);
            return result;
        } // RemoveColorBars

        /// <summary>
        ///             Export a color bar to an external format. NOTE: The AM_V2 export format CANNOT contain the UCR/BG curve and refuses to serialize. When exporting to AM_V3 format you can choose whether or not UCR/BG should be included.    </summary>
        public ExportColorBarResult ExportColorBar(int colorBar)
        {
            // The bar is given by its integer ID here, not as a ColorBar.
            int argumentsSize = 0 + 9;
            argumentsSize += IntMarshaller.SizeOf(colorBar);
            ByteStream arguments = mConnectionHandler.Allocate(argumentsSize);
            IntMarshaller.Encode(arguments.Writer, StubId, mConnectionHandler);
            ByteMarshaller.Encode(arguments.Writer, mModuleId, mConnectionHandler);
            // Method 269 must match the export case in ColorBarsStub.Receive.
            IntMarshaller.Encode(arguments.Writer, (int)FunctionID.COLORBARS_EXPORT_COLOR_BAR, mConnectionHandler);
            IntMarshaller.Encode(arguments.Writer, colorBar, mConnectionHandler);
            ByteStream answer = mConnectionHandler.Send(arguments, true);
            Dus.Assert((answer != null), "The connection was lost unexpectedly during method call but 'ColorBars.ExportColorBar' has a return value or out params!");
            ExportColorBarResult result = ExportColorBarResultMarshaller.Decode(answer.Reader, mConnectionHandler, mBrokers);
            mConnectionHandler.Free(answer);
            GC.KeepAlive(this);
            return result;
        } // ExportColorBar

        /// <summary>
        ///             Subscribe to events.    </summary>
        public void Subscribe(IColorBarListener listener)
        {
            // A listener is sent as a 4-byte ID, so the size is always 9 + 4 = 13.
            int argumentsSize = 0 + 9;
            argumentsSize += ColorBarListenerMarshaller.SizeOf(listener);
            ByteStream arguments = mConnectionHandler.Allocate(argumentsSize);
            IntMarshaller.Encode(arguments.Writer, StubId, mConnectionHandler);
            ByteMarshaller.Encode(arguments.Writer, mModuleId, mConnectionHandler);
            IntMarshaller.Encode(arguments.Writer, (int)FunctionID.COLORBARS_SUBSCRIBE, mConnectionHandler);
            // On the client, encoding creates or reuses a local stub for the listener, which the
            // server then calls back through.
            ColorBarListenerMarshaller.Encode(arguments.Writer, listener, mConnectionHandler, mBrokers);
            // There is no return value, so a null answer after a lost connection is not asserted.
            ByteStream answer = mConnectionHandler.Send(arguments, true);
            mConnectionHandler.Free(answer);
            // The listener must stay alive until its stub is registered by the encode above;
            // afterwards the stub holds it.
            GC.KeepAlive(listener);
            GC.KeepAlive(this);
            return;
        } // Subscribe

        /// <summary>
        ///             Unsubscribe from events.    </summary>
        public void Unsubscribe(IColorBarListener listener)
        {
            // Same 13-byte layout as Subscribe.
            int argumentsSize = 0 + 9;
            argumentsSize += ColorBarListenerMarshaller.SizeOf(listener);
            ByteStream arguments = mConnectionHandler.Allocate(argumentsSize);
            IntMarshaller.Encode(arguments.Writer, StubId, mConnectionHandler);
            ByteMarshaller.Encode(arguments.Writer, mModuleId, mConnectionHandler);
            IntMarshaller.Encode(arguments.Writer, (int)FunctionID.COLORBARS_UNSUBSCRIBE, mConnectionHandler);
            // The listener has to be the same object that was subscribed, so that it resolves to
            // the same stub ID.
            ColorBarListenerMarshaller.Encode(arguments.Writer, listener, mConnectionHandler, mBrokers);
            ByteStream answer = mConnectionHandler.Send(arguments, true);
            mConnectionHandler.Free(answer);
            // Keeps the listener reachable until the send completes.
            GC.KeepAlive(listener);
            GC.KeepAlive(this);
            return;
        } // Unsubscribe
    } // ColorBarsProxy
} // Ixvera.IFace.Colori
