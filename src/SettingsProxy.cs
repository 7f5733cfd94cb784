/*
 * Forwards ISettings calls to a stub on the other side of the connection. Each method writes a
 * 9-byte header (stub id, module id, function id) followed by its marshalled arguments, sends it
 * and waits for the reply, then decodes any result and frees the reply. mReferenceCount counts the
 * references handed out for this proxy. ReleaseReferences returns that whole count in one
 * remove-ref message, and only on its first call, whether it is called directly or through the
 * finalizer.
 */
using System;
using System.Collections.Generic;
using Ixvera.Proglibs.Dus;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    internal class SettingsProxy : ISettings, IProxy
    {
        /// <summary>
        /// Set under the lock on the first ReleaseReferences; after that, further calls and the
        /// finalizer do nothing.
        /// </summary>
        bool mDisposed;
        ConnectionHandler mConnectionHandler;
        private readonly IInterfaceBrokers mBrokers;
        byte mModuleId;
        public int StubId { get; }
        /// <summary>
        /// Starts at 1 for the decode that created this proxy; each later reuse adds one through
        /// IncreaseReferenceCount.
        /// </summary>
        private int mReferenceCount = 1;
        internal SettingsProxy(int stubId, ConnectionHandler connectionHandler, IInterfaceBrokers brokers)
        {
            StubId = stubId;
            mConnectionHandler = connectionHandler;
            mBrokers = brokers;
            mModuleId = mConnectionHandler.GetModuleId("colori");
        }
        ~SettingsProxy()
        {
            // Exceptions are swallowed because an exception that escapes a finalizer ends the
            // process.
            try
            {
                if (!mDisposed)
                {
                    // Run on the thread pool, so the finalizer thread never waits for the peer's reply.
                    System.Threading.Tasks.Task.Run(ReleaseReferences);
                }
            }
            catch(Exception)
            {
            }
        }
        public void ReleaseReferences()
        {
            // The check and the set happen together under the lock, so two threads calling at the
            // same time cannot both send a remove-ref.
            lock (this)
            {
                if (mDisposed) return;
                mDisposed = true;
            }
            // The proxy is unregistered even when disconnected, so the next decode of this id
            // creates a fresh proxy.
            // Before the count is read: the handler raises a reused proxy's count under its own lock,
            // which RemoveProxy takes, so no reference joins the count after it is sent.
            mConnectionHandler.RemoveProxy(StubId);
            // When disconnected, nothing is sent and the count is dropped.
            if(mConnectionHandler.IsConnected)
            {
                // 13 bytes: stub id 4, module id 1, function id 4, and the count 4.
                ByteStream toSend = mConnectionHandler.Allocate(13);
                IntMarshaller.Encode(toSend.Writer, StubId, mConnectionHandler);
                ByteMarshaller.Encode(toSend.Writer, mModuleId, mConnectionHandler);
                IntMarshaller.Encode(toSend.Writer, (int)FunctionID.SETTINGS__REMOVE_REF, mConnectionHandler);
                IntMarshaller.Encode(toSend.Writer, mReferenceCount, mConnectionHandler);
                // The reply carries no data and is freed at once.
                ByteStream result = mConnectionHandler.Send(toSend, true);
                mConnectionHandler.Free(result);
            }
        }
        public void IncreaseReferenceCount()
        {
            lock (this)
            {
                mReferenceCount++;
            }
        }

        public List<SettingItem> GetSetting(List<string> keys)
        {
            // 9 bytes of header (stub id 4, module id 1, function id 4), with the size of the
            // encoded keys added on top.
            int amountToRequest = 9;
            amountToRequest += SettingKeysMarshaller.SizeOf(keys);

            ByteStream toSend = mConnectionHandler.Allocate(amountToRequest);
            IntMarshaller.Encode(toSend.Writer, StubId, mConnectionHandler);
            ByteMarshaller.Encode(toSend.Writer, mModuleId, mConnectionHandler);
            IntMarshaller.Encode(toSend.Writer, (int)FunctionID.SETTINGS_GET_SETTING, mConnectionHandler);
            SettingKeysMarshaller.Encode(toSend.Writer, keys, mConnectionHandler, mBrokers);
            ByteStream data = mConnectionHandler.Send(toSend, true);
            // A null reply means the connection was lost, which this method cannot handle because
            // it must return a result.
            Dus.Assert(data != null, "The connection was lost unexpectedly during method call but 'Settings.GetSetting' has a return value or out params!");
            List<SettingItem> returnValue = SettingItemsMarshaller.Decode(data.Reader, mConnectionHandler, mBrokers);
            mConnectionHandler.Free(data);
            // Keeps the proxy reachable until the reply is handled, so the finalizer cannot
            // release the remote reference while the call is in flight.
            GC.KeepAlive(this);
            return returnValue;
        }
        public void SetSetting(List<SettingItem> items)
        {
            int amountToRequest = 9;
            amountToRequest += SettingItemsMarshaller.SizeOf(items);

            ByteStream toSend = mConnectionHandler.Allocate(amountToRequest);
            IntMarshaller.Encode(toSend.Writer, StubId, mConnectionHandler);
            ByteMarshaller.Encode(toSend.Writer, mModuleId, mConnectionHandler);
            IntMarshaller.Encode(toSend.Writer, (int)FunctionID.SETTINGS_SET_SETTING, mConnectionHandler);
            SettingItemsMarshaller.Encode(toSend.Writer, items, mConnectionHandler, mBrokers);
            ByteStream data = mConnectionHandler.Send(toSend, true);
            // Nothing is decoded from the reply, so there is no null assert here.
            mConnectionHandler.Free(data);
            GC.KeepAlive(this);
        }
        public PossibleValues GetPossibleValues(string key)
        {
            int amountToRequest = 9;
            // Header of 9 bytes plus the encoded size of the key string.
            amountToRequest += StringMarshaller.SizeOf(key);

            ByteStream toSend = mConnectionHandler.Allocate(amountToRequest);
            IntMarshaller.Encode(toSend.Writer, StubId, mConnectionHandler);
            ByteMarshaller.Encode(toSend.Writer, mModuleId, mConnectionHandler);
            IntMarshaller.Encode(toSend.Writer, (int)FunctionID.SETTINGS_GET_POSSIBLE_VALUES, mConnectionHandler);
            StringMarshaller.Encode(toSend.Writer, key, mConnectionHandler);
            ByteStream data = mConnectionHandler.Send(toSend, true);
            Dus.Assert(data != null, "The connection was lost unexpectedly during method call but 'Settings.GetPossibleValues' has a return value or out params!");
            PossibleValues returnValue = PossibleValuesMarshaller.Decode(data.Reader, mConnectionHandler, mBrokers);
            mConnectionHandler.Free(data);
            GC.KeepAlive(this);
            return returnValue;
        }
    }
}
