using System;
using Ixvera.Proglibs.Dus;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("IdlCodeGeneratorCS3", "0.1")]
    class SubscriberProxy : ISubscriber, IProxy
    {
        /// <summary>
        /// The Connection ID of this proxy
        /// </summary>
        public int StubId { get; }

        private bool mDisposed = false;

        private ConnectionHandler mConnectionHandler;

        private readonly IInterfaceBrokers mBrokers;

        /// <summary>
        /// The reference count of this Proxy instance
        /// </summary>
        private int mReferenceCount = 1;
        private byte mModuleId;

        internal SubscriberProxy(int stubId, ConnectionHandler connectionHandler, IInterfaceBrokers brokers)
        {
            StubId = stubId;
            mConnectionHandler = connectionHandler;
            mBrokers = brokers;
            mModuleId = mConnectionHandler.GetModuleId("colori");
        }

        ~SubscriberProxy()
        {
            try
            {
                if (!this.mDisposed)
                {
                    // Run on the thread pool, so the finalizer thread never waits for the peer's reply.
                    System.Threading.Tasks.Task.Run(this.ReleaseReferences);
                }
            }
            catch (Exception)
            {
                /// INTENT: we don't want an exception in the dispose method.
            }
        }

        /// <summary>
        /// Release all references this proxy might have in his input parameters, in a synchronous operation.
        /// </summary>
        public void ReleaseReferences()
        {
            lock (this)
            {
                if (this.mDisposed) return;
                this.mDisposed = true;
            }
            // Before the count is read: the handler raises a reused proxy's count under its own lock,
            // which RemoveProxy takes, so no reference joins the count after it is sent.
            this.mConnectionHandler.RemoveProxy(StubId);
            if (this.mConnectionHandler.IsConnected)
            {
                int methodId = (int)FunctionID.SUBSCRIBER__REMOVE_REF;

                {
                    var request = this.mConnectionHandler.Allocate(13);
                    IntMarshaller.Encode(request.Writer, StubId, mConnectionHandler);
                    ByteMarshaller.Encode(request.Writer, mModuleId, mConnectionHandler);
                    IntMarshaller.Encode(request.Writer, methodId, mConnectionHandler);
                    IntMarshaller.Encode(request.Writer, mReferenceCount, mConnectionHandler);

                    var result = this.mConnectionHandler.Send(request, true);
                    this.mConnectionHandler.Free(result);
                }
            }
        }

        #pragma warning disable 108

        public void IncreaseReferenceCount()
        {
            lock (this)
            {
                this.mReferenceCount++;
            }
        }

        /// <summary>
        /// Is called when a configuration change occurs.
        /// </summary>
        public void OnConfigurationChange()
        {
            int methodId = (int)FunctionID.SUBSCRIBER_ON_CONFIGURATION_CHANGE;
            Int32 additional_size = sizeof(Int32) + sizeof(byte) + sizeof(Int32);

            var request = this.mConnectionHandler.Allocate(additional_size); ;
            IntMarshaller.Encode(request.Writer, StubId, mConnectionHandler);
            ByteMarshaller.Encode(request.Writer, mModuleId, mConnectionHandler);
            IntMarshaller.Encode(request.Writer, methodId, mConnectionHandler);

            var response = this.mConnectionHandler.Send(request, true);
            this.mConnectionHandler.Free(response);
            GC.KeepAlive(this);
        }

        #pragma warning restore 108
    }
}
