/*
 * Implements IProfiles for a caller in another process by turning every call into a request to the
 * peer's stub for StubId and decoding the reply. Each method first sizes a buffer and writes the
 * stub id, the module byte and a FunctionID. It then appends its arguments and sends the request.
 * It reads the results in the order the stub writes them and frees the reply stream. Lifetime is
 * shared with the peer through mReferenceCount: IncreaseReferenceCount raises it, and
 * ReleaseReferences, called directly or from the finalizer, sends the whole count in one
 * remove-ref message, after which the proxy must not be called.
 */
using System;
using System.Collections.Generic;
using Ixvera.Proglibs.Dus;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    class ProfilesProxy : IProfiles, IProxy
    {
        /// <summary>
        /// Set once, under the lock, by ReleaseReferences; it makes any later release, including
        /// one queued by the finalizer, return without sending anything.
        /// </summary>
        bool mDisposed;
        ConnectionHandler mConnectionHandler;
        readonly IInterfaceBrokers mBrokers;
        /// <summary>
        /// Module byte written into every request header; it is looked up once in the constructor
        /// from the connection handler for "colori".
        /// </summary>
        byte mModuleId;
    public int StubId { get; }
        /// <summary>
        /// Starts at 1 for the reference that created this proxy; ReleaseReferences sends the
        /// current value so the stub can subtract every reference in one step.
        /// </summary>
        int mReferenceCount = 1;
        internal ProfilesProxy(int stubId, ConnectionHandler connectionHandler, IInterfaceBrokers brokers)
        {
            StubId = stubId;
            mConnectionHandler = connectionHandler;
            mBrokers = brokers;
            mModuleId = mConnectionHandler.GetModuleId("colori");
        }

        /// <summary>
        /// The finalizer only runs once nothing holds the proxy, which is why each method ends with
        /// GC.KeepAlive(this).
        /// </summary>
        ~ProfilesProxy()
        {
            // An exception escaping here would surface on the finalizer thread, so any failure to
            // queue the release is swallowed.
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
                //Don't throw exceptions from destructor, causes crash
            }
        }

        /// <summary>
        /// Only the first caller gets past the mDisposed check, so the peer receives a single
        /// remove-ref message even if both the user and the finalizer call this.
        /// </summary>
        public void ReleaseReferences()
        {
            // After ReleaseReferences() the Proxy instance is no longer usable and must not be used by the user!
            lock (this)
            {
                if (mDisposed) return;
                mDisposed = true;
            }
            // Runs whether or not the link is up, so the handler never keeps a proxy that has been
            // released.
            // Before the count is read: the handler raises a reused proxy's count under its own lock,
            // which RemoveProxy takes, so no reference joins the count after it is sent.
            mConnectionHandler.RemoveProxy(StubId);
            // With no connection, nothing is sent after the handler has dropped the proxy.
            if (mConnectionHandler.IsConnected)
            {
                // 13 bytes are the 9-byte request header plus the reference count int.
                ByteStream sendStream = mConnectionHandler.Allocate(13);
                IntMarshaller.Encode(sendStream.Writer, StubId, mConnectionHandler);
                ByteMarshaller.Encode(sendStream.Writer, mModuleId, mConnectionHandler);
                IntMarshaller.Encode(sendStream.Writer, (int)FunctionID.PROFILES__REMOVE_REF, mConnectionHandler);
                // The full count is sent. For example, it is 3 after the constructor's 1 and two
                // IncreaseReferenceCount calls, so the stub drops all three references in one
                // message.
                IntMarshaller.Encode(sendStream.Writer, mReferenceCount, mConnectionHandler);
                // The reply carries no data for this request and is only freed.
                ByteStream revStream = mConnectionHandler.Send(sendStream, true);
                mConnectionHandler.Free(revStream);
            }
        }

        /// <summary>
        /// Takes the same lock that ReleaseReferences uses around mDisposed.
        /// </summary>
        public void IncreaseReferenceCount()
        {
            lock (this)
            {
                mReferenceCount++;
            }
        }

        public List<string> GetNames()
        {
            // The 9 bytes are the header alone: stub id int, module byte and function id int (4 +
            // 1 + 4); GetNames sends no arguments.
            int sendSize = 9;

            ByteStream sendStream = mConnectionHandler.Allocate(sendSize);
            IntMarshaller.Encode(sendStream.Writer, StubId, mConnectionHandler);
            ByteMarshaller.Encode(sendStream.Writer, mModuleId, mConnectionHandler);
            IntMarshaller.Encode(sendStream.Writer, (int)FunctionID.PROFILES_GET_NAMES, mConnectionHandler);

            ByteStream receiveStream = mConnectionHandler.Send(sendStream, true);
            // A null reply means the connection dropped; a method with a result has nothing to
            // decode then, so Dus.Assert reports it.
            Dus.Assert(receiveStream != null, "The connection was lost unexpectedly during method call but 'Profiles.GetNames' has a return value or out params!");
            List<string> returnValue = NameListMarshaller.Decode(receiveStream.Reader, mConnectionHandler, mBrokers);
            mConnectionHandler.Free(receiveStream);
            // Keeps this proxy reachable until the reply is decoded, so the finalizer cannot
            // release the remote reference in the middle of the call.
            GC.KeepAlive(this);
            return returnValue;
        }

        public List<string> Find(string filter)
        {
            int sendSize = 9;
            // The argument's encoded size is added to the header so Allocate gets the full message
            // length; every method with arguments follows this pattern.
            sendSize += StringMarshaller.SizeOf(filter);
            ByteStream sendStream = mConnectionHandler.Allocate(sendSize);
            IntMarshaller.Encode(sendStream.Writer, StubId, mConnectionHandler);
            ByteMarshaller.Encode(sendStream.Writer, mModuleId, mConnectionHandler);
            IntMarshaller.Encode(sendStream.Writer, (int)FunctionID.PROFILES_FIND, mConnectionHandler);
            StringMarshaller.Encode(sendStream.Writer, filter, mConnectionHandler);

            ByteStream receiveStream = mConnectionHandler.Send(sendStream, true);
            Dus.Assert(receiveStream != null, "The connection was lost unexpectedly during method call but 'Profiles.Find' has a return value or out params!");
            // The reply is a name list, decoded with the same marshaller the stub uses to encode
            // it.
            List<string> returnValue = NameListMarshaller.Decode(receiveStream.Reader, mConnectionHandler, mBrokers);
            mConnectionHandler.Free(receiveStream);
            GC.KeepAlive(this);
            return returnValue;
        }

        public bool Contains(string name)
        {
            int sendSize = 9;
            sendSize += StringMarshaller.SizeOf(name);
            ByteStream sendStream = mConnectionHandler.Allocate(sendSize);
            IntMarshaller.Encode(sendStream.Writer, StubId, mConnectionHandler);
            ByteMarshaller.Encode(sendStream.Writer, mModuleId, mConnectionHandler);
            IntMarshaller.Encode(sendStream.Writer, (int)FunctionID.PROFILES_CONTAINS, mConnectionHandler);
            StringMarshaller.Encode(sendStream.Writer, name, mConnectionHandler);

            ByteStream receiveStream = mConnectionHandler.Send(sendStream, true);
            Dus.Assert(receiveStream != null, "The connection was lost unexpectedly during method call but 'Profiles.Contains' has a return value or out params!");
            // The reply holds just the bool result.
            bool returnValue = BoolMarshaller.Decode(receiveStream.Reader, mConnectionHandler);
            mConnectionHandler.Free(receiveStream);
            GC.KeepAlive(this);
            return returnValue;
        }

        public bool Get(string name, out IProfile profile)
        {
            int sendSize = 9;
            sendSize += StringMarshaller.SizeOf(name);
            ByteStream sendStream = mConnectionHandler.Allocate(sendSize);
            IntMarshaller.Encode(sendStream.Writer, StubId, mConnectionHandler);
            ByteMarshaller.Encode(sendStream.Writer, mModuleId, mConnectionHandler);
            IntMarshaller.Encode(sendStream.Writer, (int)FunctionID.PROFILES_GET, mConnectionHandler);
            StringMarshaller.Encode(sendStream.Writer, name, mConnectionHandler);

            ByteStream receiveStream = mConnectionHandler.Send(sendStream, true);
            Dus.Assert(receiveStream != null, "The connection was lost unexpectedly during method call but 'Profiles.Get' has a return value or out params!");
            // The bool is read before the profile because the stub encodes them in that order;
            // changing the order on either side would misread the reply.
            bool returnValue = BoolMarshaller.Decode(receiveStream.Reader, mConnectionHandler);
            // The profile is decoded whatever the bool says, because the stub writes it in both
            // cases.
            profile = ProfileMarshaller.Decode(receiveStream.Reader, mConnectionHandler, mBrokers);
            mConnectionHandler.Free(receiveStream);
            GC.KeepAlive(this);
            return returnValue;
        }

        public bool GetCopy(string name, out IProfile profile)
        {
            int sendSize = 9;
            sendSize += StringMarshaller.SizeOf(name);
            ByteStream sendStream = mConnectionHandler.Allocate(sendSize);
            IntMarshaller.Encode(sendStream.Writer, StubId, mConnectionHandler);
            ByteMarshaller.Encode(sendStream.Writer, mModuleId, mConnectionHandler);
            IntMarshaller.Encode(sendStream.Writer, (int)FunctionID.PROFILES_GET_COPY, mConnectionHandler);
            StringMarshaller.Encode(sendStream.Writer, name, mConnectionHandler);

            ByteStream receiveStream = mConnectionHandler.Send(sendStream, true);
            // Same reply layout as Get, bool then profile; only the FunctionID tells the stub
            // which method to run.
            Dus.Assert(receiveStream != null, "The connection was lost unexpectedly during method call but 'Profiles.GetCopy' has a return value or out params!");
            bool returnValue = BoolMarshaller.Decode(receiveStream.Reader, mConnectionHandler);
            profile = ProfileMarshaller.Decode(receiveStream.Reader, mConnectionHandler, mBrokers);
            mConnectionHandler.Free(receiveStream);
            GC.KeepAlive(this);
            return returnValue;
        }

        public bool Parse(string name, string locale, string path, out IProfile profile)
        {
            int sendSize = 9;
            sendSize += StringMarshaller.SizeOf(name);
            sendSize += StringMarshaller.SizeOf(locale);
            // The three strings are sized and written in the order name, locale, path, which is
            // the order the stub decodes them.
            sendSize += StringMarshaller.SizeOf(path);
            ByteStream sendStream = mConnectionHandler.Allocate(sendSize);
            IntMarshaller.Encode(sendStream.Writer, StubId, mConnectionHandler);
            ByteMarshaller.Encode(sendStream.Writer, mModuleId, mConnectionHandler);
            IntMarshaller.Encode(sendStream.Writer, (int)FunctionID.PROFILES_PARSE, mConnectionHandler);
            StringMarshaller.Encode(sendStream.Writer, name, mConnectionHandler);
            StringMarshaller.Encode(sendStream.Writer, locale, mConnectionHandler);
            StringMarshaller.Encode(sendStream.Writer, path, mConnectionHandler);

            ByteStream receiveStream = mConnectionHandler.Send(sendStream, true);
            Dus.Assert(receiveStream != null, "The connection was lost unexpectedly during method call but 'Profiles.Parse' has a return value or out params!");
            // Bool first, then the profile, matching the stub's encode order.
            bool returnValue = BoolMarshaller.Decode(receiveStream.Reader, mConnectionHandler);
            profile = ProfileMarshaller.Decode(receiveStream.Reader, mConnectionHandler, mBrokers);
            mConnectionHandler.Free(receiveStream);
            GC.KeepAlive(this);
            return returnValue;
        }

        public bool Add(IProfile profile)
        {
            int sendSize = 9;
            // The profile's encoded size comes from ProfileMarshaller, the same marshaller that
            // writes it below.
            sendSize += ProfileMarshaller.SizeOf(profile);
            ByteStream sendStream = mConnectionHandler.Allocate(sendSize);
            IntMarshaller.Encode(sendStream.Writer, StubId, mConnectionHandler);
            ByteMarshaller.Encode(sendStream.Writer, mModuleId, mConnectionHandler);
            IntMarshaller.Encode(sendStream.Writer, (int)FunctionID.PROFILES_ADD, mConnectionHandler);
            ProfileMarshaller.Encode(sendStream.Writer, profile, mConnectionHandler, mBrokers);

            ByteStream receiveStream = mConnectionHandler.Send(sendStream, true);
            Dus.Assert(receiveStream != null, "The connection was lost unexpectedly during method call but 'Profiles.Add' has a return value or out params!");
            bool returnValue = BoolMarshaller.Decode(receiveStream.Reader, mConnectionHandler);
            mConnectionHandler.Free(receiveStream);
            // Keeps the caller's profile reachable until the peer has replied, so it cannot be
            // finalized while what was encoded for it is still being handled.
            GC.KeepAlive(profile);
            GC.KeepAlive(this);
            return returnValue;
        }

        public bool Remove(string name)
        {
            int sendSize = 9;
            sendSize += StringMarshaller.SizeOf(name);
            ByteStream sendStream = mConnectionHandler.Allocate(sendSize);
            IntMarshaller.Encode(sendStream.Writer, StubId, mConnectionHandler);
            ByteMarshaller.Encode(sendStream.Writer, mModuleId, mConnectionHandler);
            IntMarshaller.Encode(sendStream.Writer, (int)FunctionID.PROFILES_REMOVE, mConnectionHandler);
            StringMarshaller.Encode(sendStream.Writer, name, mConnectionHandler);

            ByteStream receiveStream = mConnectionHandler.Send(sendStream, true);
            Dus.Assert(receiveStream != null, "The connection was lost unexpectedly during method call but 'Profiles.Remove' has a return value or out params!");
            bool returnValue = BoolMarshaller.Decode(receiveStream.Reader, mConnectionHandler);
            mConnectionHandler.Free(receiveStream);
            GC.KeepAlive(this);
            return returnValue;
        }

        public bool Update(IProfile profile)
        {
            int sendSize = 9;
            sendSize += ProfileMarshaller.SizeOf(profile);
            ByteStream sendStream = mConnectionHandler.Allocate(sendSize);
            IntMarshaller.Encode(sendStream.Writer, StubId, mConnectionHandler);
            ByteMarshaller.Encode(sendStream.Writer, mModuleId, mConnectionHandler);
            IntMarshaller.Encode(sendStream.Writer, (int)FunctionID.PROFILES_UPDATE, mConnectionHandler);
            // The profile is encoded the same way as in Add.
            ProfileMarshaller.Encode(sendStream.Writer, profile, mConnectionHandler, mBrokers);

            ByteStream receiveStream = mConnectionHandler.Send(sendStream, true);
            Dus.Assert(receiveStream != null, "The connection was lost unexpectedly during method call but 'Profiles.Update' has a return value or out params!");
            bool returnValue = BoolMarshaller.Decode(receiveStream.Reader, mConnectionHandler);
            mConnectionHandler.Free(receiveStream);
            // As in Add, the profile stays reachable until the reply arrives.
            GC.KeepAlive(profile);
            GC.KeepAlive(this);
            return returnValue;
        }

        public bool IsInUse(string name)
        {
            int sendSize = 9;
            sendSize += StringMarshaller.SizeOf(name);
            ByteStream sendStream = mConnectionHandler.Allocate(sendSize);
            IntMarshaller.Encode(sendStream.Writer, StubId, mConnectionHandler);
            ByteMarshaller.Encode(sendStream.Writer, mModuleId, mConnectionHandler);
            IntMarshaller.Encode(sendStream.Writer, (int)FunctionID.PROFILES_IS_IN_USE, mConnectionHandler);
            StringMarshaller.Encode(sendStream.Writer, name, mConnectionHandler);

            ByteStream receiveStream = mConnectionHandler.Send(sendStream, true);
            Dus.Assert(receiveStream != null, "The connection was lost unexpectedly during method call but 'Profiles.IsInUse' has a return value or out params!");
            bool returnValue = BoolMarshaller.Decode(receiveStream.Reader, mConnectionHandler);
            mConnectionHandler.Free(receiveStream);
            GC.KeepAlive(this);
            return returnValue;
        }

        public void Subscribe(IProfilesListener listener)
        {
            int sendSize = 9;
            // A listener always takes 4 bytes, because ProfilesListenerMarshaller sends a stub id
            // rather than the object.
            sendSize += ProfilesListenerMarshaller.SizeOf(listener);
            ByteStream sendStream = mConnectionHandler.Allocate(sendSize);
            IntMarshaller.Encode(sendStream.Writer, StubId, mConnectionHandler);
            ByteMarshaller.Encode(sendStream.Writer, mModuleId, mConnectionHandler);
            IntMarshaller.Encode(sendStream.Writer, (int)FunctionID.PROFILES_SUBSCRIBE, mConnectionHandler);
            // On a client connection this gets or creates a stub for the listener so the peer can
            // call back into it; on a server connection the listener must be a proxy, and its stub
            // id is written.
            ProfilesListenerMarshaller.Encode(sendStream.Writer, listener, mConnectionHandler, mBrokers);

            ByteStream receiveStream = mConnectionHandler.Send(sendStream, true);
            // The method returns void, so the reply is freed without reading anything.
            mConnectionHandler.Free(receiveStream);
            // Keeps the listener reachable until the peer has replied to the subscribe request.
            GC.KeepAlive(listener);
            GC.KeepAlive(this);
        }

        public void Unsubscribe(IProfilesListener listener)
        {
            int sendSize = 9;
            sendSize += ProfilesListenerMarshaller.SizeOf(listener);
            ByteStream sendStream = mConnectionHandler.Allocate(sendSize);
            IntMarshaller.Encode(sendStream.Writer, StubId, mConnectionHandler);
            ByteMarshaller.Encode(sendStream.Writer, mModuleId, mConnectionHandler);
            IntMarshaller.Encode(sendStream.Writer, (int)FunctionID.PROFILES_UNSUBSCRIBE, mConnectionHandler);
            // The listener is encoded the same way as in Subscribe.
            ProfilesListenerMarshaller.Encode(sendStream.Writer, listener, mConnectionHandler, mBrokers);

            ByteStream receiveStream = mConnectionHandler.Send(sendStream, true);
            mConnectionHandler.Free(receiveStream);
            GC.KeepAlive(listener);
            GC.KeepAlive(this);
        }
    }
}
