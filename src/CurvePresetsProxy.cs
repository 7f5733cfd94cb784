using System;
using System.Collections.Generic;
using Ixvera.Proglibs.Dus;
using Ixvera.Proglibs.Ipc2;
using Ixvera.IFace.Printqualitysettings;

namespace Ixvera.IFace.Colori
{
    class CurvePresetsProxy: IProxy, ICurvePresets
    {
        readonly byte mModuleId;
        bool mDisposed = false;
        /// <summary>
        /// The total number of references this proxy stands for; the release message carries it, so
        /// the stub can drop them all at once.
        /// </summary>
        int mReferenceCount = 1;
        readonly IInterfaceBrokers mBrokers;
        public int StubId { get; }
        ConnectionHandler mConnectionHandler = null;

        internal CurvePresetsProxy(int stubId, ConnectionHandler connectionHandler, IInterfaceBrokers brokers)
        {
            StubId = stubId;
            mConnectionHandler = connectionHandler;
            mBrokers = brokers;
            mModuleId = mConnectionHandler.GetModuleId("colori");
        }

        ~CurvePresetsProxy()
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
                // Checked and set under the lock, so the finalizer and an explicit call cannot
                // both send a release.
                if (mDisposed) return;
                mDisposed = true;
            }
            // Before the count is read: the handler raises a reused proxy's count under its own lock,
            // which RemoveProxy takes, so no reference joins the count after it is sent.
            mConnectionHandler.RemoveProxy(StubId);
            // When the connection is gone nothing is sent, but the proxy has already been removed
            // from the handler.
            if (mConnectionHandler.IsConnected)
            {
                // 13 bytes: the 9-byte header plus the 4-byte count.
                var ba = mConnectionHandler.Allocate(13);
                IntMarshaller.Encode(ba.Writer, StubId, mConnectionHandler);
                ByteMarshaller.Encode(ba.Writer, mModuleId, mConnectionHandler);
                IntMarshaller.Encode(ba.Writer, (int)FunctionID.CURVEPRESETS__REMOVE_REF, mConnectionHandler); // __REMOVE_REF(mReferenceCount). Method id: 59
                IntMarshaller.Encode(ba.Writer, mReferenceCount, mConnectionHandler);

                var replyBa = mConnectionHandler.Send(ba, true);

                mConnectionHandler.Free(replyBa);
            }
        }

        public void IncreaseReferenceCount()
        {
            lock (this)
            {
                // Takes the same lock as the disposed check in ReleaseReferences.
                mReferenceCount++;
            }
        }
        public List<string> GetNames()
        {
            // 9 bytes: 4 for the stub id, 1 for the module id and 4 for the function id; GetNames
            // has no arguments.
            var size = 9;
            var ba = mConnectionHandler.Allocate(size);
            IntMarshaller.Encode(ba.Writer, StubId, mConnectionHandler);
            ByteMarshaller.Encode(ba.Writer, mModuleId, mConnectionHandler);
            IntMarshaller.Encode(ba.Writer, (int)FunctionID.CURVEPRESETS_GET_NAMES, mConnectionHandler); // GetNames. Method id: 60

            var replyBa = mConnectionHandler.Send(ba, true);
            // A null reply cannot be decoded and this method must return names, so the reply is
            // asserted before it is read.
            Dus.Assert(replyBa != null, "The connection was lost unexpectedly during method call but 'CurvePresets.GetNames' has a return value or out params!");
            // The names are read before the reply buffer is freed.
            var retVal = NameListMarshaller.Decode(replyBa.Reader, mConnectionHandler, mBrokers);

            mConnectionHandler.Free(replyBa);
            // Keeps this proxy alive past the call, so the finalizer cannot release the stub's
            // reference while the reply is still being handled.
            System.GC.KeepAlive(this);
            return retVal;
        }
        public bool Get(string name, out CmykCurveSettings curvePreset)
        {
            var size = 9;
            // The name's encoded size is added to the 9-byte header, so the buffer fits everything
            // written into it.
            size += StringMarshaller.SizeOf(name);
            var ba = mConnectionHandler.Allocate(size);
            IntMarshaller.Encode(ba.Writer, StubId, mConnectionHandler);
            ByteMarshaller.Encode(ba.Writer, mModuleId, mConnectionHandler);
            IntMarshaller.Encode(ba.Writer, (int)FunctionID.CURVEPRESETS_GET, mConnectionHandler); // Get. Method id: 61
            StringMarshaller.Encode(ba.Writer, name, mConnectionHandler);

            var replyBa = mConnectionHandler.Send(ba, true);
            Dus.Assert(replyBa != null, "The connection was lost unexpectedly during method call but 'CurvePresets.Get' has a return value or out params!");
            // The reply holds the bool first and the preset second, and they are read in that
            // order; curvePreset is filled from the reply whatever the bool says.
            var retVal = BoolMarshaller.Decode(replyBa.Reader, mConnectionHandler);
            curvePreset = CmykCurveSettingsMarshaller.Decode(replyBa.Reader, mConnectionHandler, mBrokers);

            mConnectionHandler.Free(replyBa);
            System.GC.KeepAlive(this);
            return retVal;
        }
        public void Add(CmykCurveSettings curvePreset)
        {
            var size = 9;
            // The preset's size comes from its marshaller, so a larger preset gets a larger
            // request buffer.
            size += CmykCurveSettingsMarshaller.SizeOf(curvePreset);
            var ba = mConnectionHandler.Allocate(size);
            IntMarshaller.Encode(ba.Writer, StubId, mConnectionHandler);
            ByteMarshaller.Encode(ba.Writer, mModuleId, mConnectionHandler);
            IntMarshaller.Encode(ba.Writer, (int)FunctionID.CURVEPRESETS_ADD, mConnectionHandler); // Add. Method id: 62
            CmykCurveSettingsMarshaller.Encode(ba.Writer, curvePreset, mConnectionHandler, mBrokers);

            var replyBa = mConnectionHandler.Send(ba, true);
            // Add returns nothing, so the reply is freed without being read or checked.
            mConnectionHandler.Free(replyBa);
            System.GC.KeepAlive(this);
        }
        public bool Remove(string name)
        {
            var size = 9;
            size += StringMarshaller.SizeOf(name);
            var ba = mConnectionHandler.Allocate(size);
            IntMarshaller.Encode(ba.Writer, StubId, mConnectionHandler);
            ByteMarshaller.Encode(ba.Writer, mModuleId, mConnectionHandler);
            IntMarshaller.Encode(ba.Writer, (int)FunctionID.CURVEPRESETS_REMOVE, mConnectionHandler); // Remove. Method id: 63
            StringMarshaller.Encode(ba.Writer, name, mConnectionHandler);

            var replyBa = mConnectionHandler.Send(ba, true);
            Dus.Assert(replyBa != null, "The connection was lost unexpectedly during method call but 'CurvePresets.Remove' has a return value or out params!");
            // The single bool in the reply is the method's result.
            var retVal = BoolMarshaller.Decode(replyBa.Reader, mConnectionHandler);

            mConnectionHandler.Free(replyBa);
            System.GC.KeepAlive(this);
            return retVal;
        }
    }
}
