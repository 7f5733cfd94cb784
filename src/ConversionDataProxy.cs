using System;
using System.IO;
using Ixvera.Proglibs.Dus;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("IdlCodeGeneratorCS3", "0.1")]
    class ConversionDataProxy : IConversionData, IProxy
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

        internal ConversionDataProxy(int stubId, ConnectionHandler connectionHandler, IInterfaceBrokers brokers)
        {
            StubId = stubId;
            mConnectionHandler = connectionHandler;
            mBrokers = brokers;
            mModuleId = mConnectionHandler.GetModuleId("colori");
        }

        ~ConversionDataProxy()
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
                int methodId = (int)FunctionID.CONVERSIONDATA__REMOVE_REF;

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
        /// Get data linked with key
        /// </summary>
        /// <param name="key">Key to get linked data for</param>
        /// <return>the data previously set via setIlsConversionData</return>
        public string GetIlsConversionData(string key)
        {
            int methodId = (int)FunctionID.CONVERSIONDATA_GET_ILS_CONVERSION_DATA;
            Int32 additional_size = sizeof(Int32) + sizeof(byte) + sizeof(Int32);
            additional_size += StringMarshaller.SizeOf(key);

            var request = this.mConnectionHandler.Allocate(additional_size); ;
            IntMarshaller.Encode(request.Writer, StubId, mConnectionHandler);
            ByteMarshaller.Encode(request.Writer, mModuleId, mConnectionHandler);
            IntMarshaller.Encode(request.Writer, methodId, mConnectionHandler);
            StringMarshaller.Encode(request.Writer, key, this.mConnectionHandler);

            var response = this.mConnectionHandler.Send(request, true);
            Dus.Assert(response != null, "The connection was lost unexpectedly during method call but 'ConversionData.GetIlsConversionData' has a return value or out params!");
            string returnValue = StringMarshaller.Decode(response.Reader, this.mConnectionHandler);
            this.mConnectionHandler.Free(response);
            GC.KeepAlive(this);
            return returnValue;
        }

        /// <summary>
        /// Set conversion data from a file
        /// </summary>
        /// <param name="key">Key for this data, can be an ICC profile Base 64 encoded</param>
        /// <param name="filePath">Path to file from where data should be loaded</param>
        /// <param name="listener">Will be called after loading has been done</param>
        public void SetIlsConversionData(string key, string filePath, IConversionDataListener listener)
        {
            int methodId = (int)FunctionID.CONVERSIONDATA_SET_ILS_CONVERSION_DATA;
            Int32 additional_size = sizeof(Int32) + sizeof(byte) + sizeof(Int32);
            additional_size += StringMarshaller.SizeOf(key);
            additional_size += StringMarshaller.SizeOf(filePath);
            additional_size += ConversionDataListenerMarshaller.SizeOf(listener);

            var request = this.mConnectionHandler.Allocate(additional_size); ;
            IntMarshaller.Encode(request.Writer, StubId, mConnectionHandler);
            ByteMarshaller.Encode(request.Writer, mModuleId, mConnectionHandler);
            IntMarshaller.Encode(request.Writer, methodId, mConnectionHandler);
            StringMarshaller.Encode(request.Writer, key, this.mConnectionHandler);
            StringMarshaller.Encode(request.Writer, filePath, this.mConnectionHandler);
            ConversionDataListenerMarshaller.Encode(request.Writer, listener, this.mConnectionHandler, this.mBrokers);

            var response = this.mConnectionHandler.Send(request, true);
            this.mConnectionHandler.Free(response);
            GC.KeepAlive(listener);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Remove data linked to key
        /// </summary>
        /// <param name="key">Key to clear</param>
        public void ClearIlsConversionData(string key)
        {
            int methodId = (int)FunctionID.CONVERSIONDATA_CLEAR_ILS_CONVERSION_DATA;
            Int32 additional_size = sizeof(Int32) + sizeof(byte) + sizeof(Int32);
            additional_size += StringMarshaller.SizeOf(key);

            var request = this.mConnectionHandler.Allocate(additional_size); ;
            IntMarshaller.Encode(request.Writer, StubId, mConnectionHandler);
            ByteMarshaller.Encode(request.Writer, mModuleId, mConnectionHandler);
            IntMarshaller.Encode(request.Writer, methodId, mConnectionHandler);
            StringMarshaller.Encode(request.Writer, key, this.mConnectionHandler);

            var response = this.mConnectionHandler.Send(request, true);
            this.mConnectionHandler.Free(response);
            GC.KeepAlive(this);
        }

        #pragma warning restore 108
    }
}
