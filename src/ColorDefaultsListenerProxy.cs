/*
 * Stands in for a listener whose stub lives across the connection. Each call is packed as stub id,
 * module id and function id, sent through the connection handler, and the reply buffer is freed.
 * The proxy starts with one reference, and the handler may add more. ReleaseReferences, called
 * directly or from the finalizer, does its work only once and sends the whole count, so the peer
 * stub drops that many references at once.
 */
using System;
using Ixvera.Proglibs.Dus;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    class ColorDefaultsListenerProxy: IProxy, IColorDefaultsListener
    {
        /// <summary>
        /// Module id for "colori", looked up once and written into every request after the stub id.
        /// </summary>
        readonly byte mModuleId;
        bool mDisposed = false;
        /// <summary>
        /// Starts at 1 for the reference this proxy was made for, and is sent as the amount in the
        /// REMOVE_REF message.
        /// </summary>
        int mReferenceCount = 1;
        readonly IInterfaceBrokers mBrokers;
        public int StubId { get; }
        ConnectionHandler mConnectionHandler = null;

        internal ColorDefaultsListenerProxy(int stubId, ConnectionHandler connectionHandler, IInterfaceBrokers brokers)
        {
            StubId = stubId;
            mConnectionHandler = connectionHandler;
            mBrokers = brokers;
            mModuleId = mConnectionHandler.GetModuleId("colori");
        }

        ~ColorDefaultsListenerProxy()
        {
            try
            {
                if (!mDisposed)
                    // Run on the thread pool, so the finalizer thread never waits for the peer's reply.
                    System.Threading.Tasks.Task.Run(ReleaseReferences);
            }
            catch (Exception)
            {
                /* ignored */
            }
        }

        public void ReleaseReferences()
        {
            lock (this)
            {
                // The flag is checked and set under the lock, so only the first caller, explicit
                // or finalizer, goes on to release.
                if (mDisposed) return;
                mDisposed = true;
            }
            // Before the count is read: the handler raises a reused proxy's count under its own lock,
            // which RemoveProxy takes, so no reference joins the count after it is sent.
            mConnectionHandler.RemoveProxy(StubId);
            if (mConnectionHandler.IsConnected)
            {
                // 13 bytes: 4 for the stub id, 1 for the module id, 4 for the function id and 4
                // for the reference count.
                var ba = mConnectionHandler.Allocate(13);
                IntMarshaller.Encode(ba.Writer, StubId, mConnectionHandler);
                ByteMarshaller.Encode(ba.Writer, mModuleId, mConnectionHandler);
                IntMarshaller.Encode(ba.Writer, (int)FunctionID.COLORDEFAULTSLISTENER__REMOVE_REF, mConnectionHandler); // __REMOVE_REF(mReferenceCount). Method id: 57
                IntMarshaller.Encode(ba.Writer, mReferenceCount, mConnectionHandler);

                var replyBa = mConnectionHandler.Send(ba, true);

                mConnectionHandler.Free(replyBa);
            }
        }

        public void IncreaseReferenceCount()
        {
            lock (this)
            {
                mReferenceCount++;
            }
        }
        public void OnColorDefaultsChanged()
        {
            var size = 9;
            var ba = mConnectionHandler.Allocate(size);
            IntMarshaller.Encode(ba.Writer, StubId, mConnectionHandler);
            ByteMarshaller.Encode(ba.Writer, mModuleId, mConnectionHandler);
            IntMarshaller.Encode(ba.Writer, (int)FunctionID.COLORDEFAULTSLISTENER_ON_COLOR_DEFAULTS_CHANGED, mConnectionHandler); // OnColorDefaultsChanged. Method id: 58

            var replyBa = mConnectionHandler.Send(ba, true);
            mConnectionHandler.Free(replyBa);
            // Keeps the proxy reachable until the reply is freed, so the finalizer cannot start
            // releasing the remote reference while the call is under way.
            System.GC.KeepAlive(this);
        }
    }
}
