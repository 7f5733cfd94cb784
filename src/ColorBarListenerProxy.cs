using System;
using System.Collections.Generic;

using Ixvera.Proglibs.Ipc2;
using Ixvera.Proglibs.Dus;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// On the client the proxy object for a ColorBarListener object in the server.
    /// Do not use C-tors of this class; Use the marshalling methods in
    /// InterMediates.DotNet.ModuleCsharptoAll1.Receive to build both sides. This guarantees that your proxy
    /// and stub instance have a corresponding native C++ object.
    /// </summary>
    internal class ColorBarListenerProxy : IColorBarListener, IProxy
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
        internal ColorBarListenerProxy(int stubId, ConnectionHandler connectionHandler, IInterfaceBrokers brokers)
        {
            StubId              = stubId;
            mConnectionHandler  = connectionHandler;
            mBrokers            = brokers;
            // Must resolve to the same module ID the server-side stub reads.
            mModuleId           = mConnectionHandler.GetModuleId(Defines.ModuleName);
        } // ColorBarListenerProxy


        /// <summary>
        /// Destructor. Call ReleaseReferences() if it hasn't already been called.
        /// </summary>
        ~ColorBarListenerProxy()
        {
            try
            {
                // Destructors get called on all objects when the entire application is
                // shut down, and in that scenario releasing the remote references
                // separately is likely to do more harm than good. Release references
                // only if this object has somehow slipped through the cracks of active
                // object handling.
                if (!mDisposed)
                {
                    // Runs at most once, guarded by mDisposed.
                    // Run on the thread pool, so the finalizer thread never waits for the peer's reply.
                    System.Threading.Tasks.Task.Run(ReleaseReferences);
                }
            }
            catch (Exception) // Throwing in a destructor causes terrible problems, so just catch
            {                 // everything.
            }
        } // ~ColorBarListenerProxy

        /// <summary>
        /// Sends a message to the remote counterpart object, which reduces its reference
        /// count; if its reference count drops to 0, it is released.
        /// </summary>
        public void ReleaseReferences()
        {
            // Set first so a failing send still prevents a second release from the finalizer.
            lock(this)
            {
                if (mDisposed) return;
                mDisposed = true;
            }
            // Removed even when disconnected, so the ID is not reused by a dead proxy.
            // Before the count is read: the handler raises a reused proxy's count under its own lock,
            // which RemoveProxy takes, so no reference joins the count after it is sent.
            mConnectionHandler.RemoveProxy(StubId);

            if(mConnectionHandler.IsConnected) 
            {
                // 13 bytes: stub ID, module byte, method ID 272, reference count.
                ByteStream arguments = mConnectionHandler.Allocate(0 + 13);
                IntMarshaller.Encode(arguments.Writer, StubId, mConnectionHandler);
                ByteMarshaller.Encode(arguments.Writer, mModuleId, mConnectionHandler);
                // 272 must match the remove-ref case in ColorBarListenerStub.Receive.
                IntMarshaller.Encode(arguments.Writer, (int)FunctionID.COLORBARLISTENER__REMOVE_REF, mConnectionHandler);
                IntMarshaller.Encode(arguments.Writer, mReferenceCount, mConnectionHandler);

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
            // Locked because marshalling threads may race; the release path reads the count
            // unlocked.
            lock(this)
            {
                ++mReferenceCount;
            }
        } // IncreaseReferenceCount

        /// <summary>
        ///             Triggered when a color bar is Changed.    </summary>
        public void ColorBarChanged(ColorBar changedBar)
        {
            // Header of 9 bytes plus the changed bar.
            int argumentsSize = 0 + 9;
            argumentsSize += ColorBarMarshaller.SizeOf(changedBar);
            ByteStream arguments = mConnectionHandler.Allocate(argumentsSize);
            IntMarshaller.Encode(arguments.Writer, StubId, mConnectionHandler);
            ByteMarshaller.Encode(arguments.Writer, mModuleId, mConnectionHandler);
            IntMarshaller.Encode(arguments.Writer, (int)FunctionID.COLORBARLISTENER_COLOR_BAR_CHANGED, mConnectionHandler);
            ColorBarMarshaller.Encode(arguments.Writer, changedBar, mConnectionHandler, mBrokers);
            // The call waits for the client to handle the event, so the server blocks on a slow
            // listener.
            ByteStream answer = mConnectionHandler.Send(arguments, true);
            mConnectionHandler.Free(answer);
            GC.KeepAlive(this);
            return;
        } // ColorBarChanged

        /// <summary>
        ///             Triggered after multiple color bars are added.    </summary>
        public void ColorBarsAdded(List<ColorBar> addedBars)
        {
            int argumentsSize = 0 + 9;
            // Several bars are sent as one list in one message.
            argumentsSize += ColorBarListMarshaller.SizeOf(addedBars);
            ByteStream arguments = mConnectionHandler.Allocate(argumentsSize);
            IntMarshaller.Encode(arguments.Writer, StubId, mConnectionHandler);
            ByteMarshaller.Encode(arguments.Writer, mModuleId, mConnectionHandler);
            IntMarshaller.Encode(arguments.Writer, (int)FunctionID.COLORBARLISTENER_COLOR_BARS_ADDED, mConnectionHandler);
            // Method 274 must match the added case in ColorBarListenerStub.Receive.
            ColorBarListMarshaller.Encode(arguments.Writer, addedBars, mConnectionHandler, mBrokers);
            ByteStream answer = mConnectionHandler.Send(arguments, true);
            mConnectionHandler.Free(answer);
            GC.KeepAlive(this);
            return;
        } // ColorBarsAdded

        /// <summary>
        ///             Triggered after multiple color bars are removed.    </summary>
        public void ColorBarsRemoved(List<ColorBar> removedBars)
        {
            int argumentsSize = 0 + 9;
            // Header of 9 bytes plus the list of removed bars.
            argumentsSize += ColorBarListMarshaller.SizeOf(removedBars);
            ByteStream arguments = mConnectionHandler.Allocate(argumentsSize);
            IntMarshaller.Encode(arguments.Writer, StubId, mConnectionHandler);
            ByteMarshaller.Encode(arguments.Writer, mModuleId, mConnectionHandler);
            // Method 275 must match the removed case in ColorBarListenerStub.Receive.
            IntMarshaller.Encode(arguments.Writer, (int)FunctionID.COLORBARLISTENER_COLOR_BARS_REMOVED, mConnectionHandler);
            ColorBarListMarshaller.Encode(arguments.Writer, removedBars, mConnectionHandler, mBrokers);
            ByteStream answer = mConnectionHandler.Send(arguments, true);
            mConnectionHandler.Free(answer);
            GC.KeepAlive(this);
            return;
        } // ColorBarsRemoved
    } // ColorBarListenerProxy
} // Ixvera.IFace.Colori
