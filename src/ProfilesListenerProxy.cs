/*
 * Forwards notifications about changed, added and removed profiles to a remote IProfilesListener
 * stub. Each notification writes the 9-byte header and the encoded profile list, sends it, and
 * frees the reply. Nothing is decoded because these methods return void. Reference counting and
 * release work as in ColorModesProxy: the count rises on reuse and goes to the stub in one
 * remove-ref message when the proxy is released or finalized.
 */
using System;
using System.Collections.Generic;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    // Unique Proxy Backend Implementation

    internal class ProfilesListenerProxy : Ixvera.IFace.Colori.IProfilesListener, Ixvera.Proglibs.Ipc2.IProxy
    {
        /// <summary>
        /// Tested and set under the lock in ReleaseReferences, so the remove-ref is sent at most
        /// once.
        /// </summary>
        private bool mDisposed = false;
        private Ixvera.Proglibs.Ipc2.ConnectionHandler mConnectionHandler;
        private readonly IInterfaceBrokers mBrokers;
        private byte mModuleId;

        public int StubId { get; }

        /// <summary>
        /// Total references this proxy holds on the stub, starting at one. The full amount is sent
        /// as the decrement on release.
        /// </summary>
        private int mReferenceCount = 1;

        internal ProfilesListenerProxy(int stubId, ConnectionHandler connectionHandler, IInterfaceBrokers brokers)
        {
            StubId = stubId;
            mConnectionHandler = connectionHandler;
            mBrokers = brokers;
            mModuleId = mConnectionHandler.GetModuleId("colori");
        }

        ~ProfilesListenerProxy()
        {
            // An exception escaping a finalizer would end the process, so any failure while
            // queuing the release is ignored.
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

        /// <summary>
        /// Drops the proxy from the handler's table and then sends the accumulated count to the
        /// stub, so a later decode of the same stub id builds a new proxy.
        /// </summary>
        public void ReleaseReferences()
        {
            lock (this)
            {
                if (mDisposed) return;
                mDisposed = true;
            }
            // Before the count is read: the handler raises a reused proxy's count under its own lock,
            // which RemoveProxy takes, so no reference joins the count after it is sent.
            mConnectionHandler.RemoveProxy(StubId);
            if (mConnectionHandler.IsConnected)
            {
                // The 9-byte header plus the 4-byte reference count.
                ByteStream toSend = mConnectionHandler.Allocate(13);

                IntMarshaller.Encode(toSend.Writer, StubId, mConnectionHandler);
                ByteMarshaller.Encode(toSend.Writer, mModuleId, mConnectionHandler);
                IntMarshaller.Encode(toSend.Writer, (int)Ixvera.IFace.Colori.FunctionID.PROFILESLISTENER__REMOVE_REF, mConnectionHandler);
                IntMarshaller.Encode(toSend.Writer, mReferenceCount, mConnectionHandler);
                ByteStream returnstream = mConnectionHandler.Send(toSend, true);

                mConnectionHandler.Free(returnstream);
            }
        }

        public void IncreaseReferenceCount()
        {
            lock (this)
            {
                ++mReferenceCount;
            }
        }

        //  Methods
        public void ProfilesChanged(List<IProfile> changedProfiles)
        {
            int size = 0;
            size += 9;  // message header size

            // The encoded size of the profile list is added to the 9-byte header before the buffer
            // is allocated.
            size += ProfileListMarshaller.SizeOf(changedProfiles);
            ByteStream toSend = mConnectionHandler.Allocate(size);
            IntMarshaller.Encode(toSend.Writer, StubId, mConnectionHandler);
            ByteMarshaller.Encode(toSend.Writer, mModuleId, mConnectionHandler);
            IntMarshaller.Encode(toSend.Writer, (int)Ixvera.IFace.Colori.FunctionID.PROFILESLISTENER_PROFILES_CHANGED, mConnectionHandler);

            ProfileListMarshaller.Encode(toSend.Writer, changedProfiles, mConnectionHandler, mBrokers);

            // No result is expected, so the reply is never read, only freed.
            ByteStream returnstream = mConnectionHandler.Send(toSend, true);

            mConnectionHandler.Free(returnstream);

            // Keeps the proxy alive until the send has completed, so the finalizer cannot release
            // the stub mid-call.
            GC.KeepAlive(this);
        }

        public void ProfilesAdded(List<IProfile> addedProfiles)
        {
            int size = 0;
            size += 9;  // message header size

            size += ProfileListMarshaller.SizeOf(addedProfiles);
            ByteStream toSend = mConnectionHandler.Allocate(size);
            IntMarshaller.Encode(toSend.Writer, StubId, mConnectionHandler);
            ByteMarshaller.Encode(toSend.Writer, mModuleId, mConnectionHandler);
            // Same layout as ProfilesChanged; only the function id differs.
            IntMarshaller.Encode(toSend.Writer, (int)Ixvera.IFace.Colori.FunctionID.PROFILESLISTENER_PROFILES_ADDED, mConnectionHandler);

            ProfileListMarshaller.Encode(toSend.Writer, addedProfiles, mConnectionHandler, mBrokers);

            ByteStream returnstream = mConnectionHandler.Send(toSend, true);

            mConnectionHandler.Free(returnstream);

            GC.KeepAlive(this);
        }

        public void ProfilesRemoved(List<IProfile> removedProfiles)
        {
            int size = 0;
            size += 9;  // message header size

            size += ProfileListMarshaller.SizeOf(removedProfiles);
            ByteStream toSend = mConnectionHandler.Allocate(size);
            IntMarshaller.Encode(toSend.Writer, StubId, mConnectionHandler);
            ByteMarshaller.Encode(toSend.Writer, mModuleId, mConnectionHandler);
            IntMarshaller.Encode(toSend.Writer, (int)Ixvera.IFace.Colori.FunctionID.PROFILESLISTENER_PROFILES_REMOVED, mConnectionHandler);

            ProfileListMarshaller.Encode(toSend.Writer, removedProfiles, mConnectionHandler, mBrokers);

            ByteStream returnstream = mConnectionHandler.Send(toSend, true);

            mConnectionHandler.Free(returnstream);

            GC.KeepAlive(this);
        }
    }
}
