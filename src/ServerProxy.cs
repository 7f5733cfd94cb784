/*
 * Stands in for an IServer that lives on the other end of the connection. Each interface method
 * sizes a request, writes the target stub id, module id and function id followed by its arguments,
 * and sends it through the connection handler. It then decodes any result from the reply and frees
 * it. A local reference count starts at 1 and grows through IncreaseReferenceCount. The total is
 * sent in a single SERVER__REMOVE_REF message when ReleaseReferences runs, either directly or from
 * the finalizer via the thread pool. mDisposed limits that message to at most one.
 */
namespace Ixvera.IFace.Colori
{
    using System;

    /// <summary>
    /// Proxy class for interface Server. Used internally for IPC communication.
    /// </summary>
    internal class ServerProxy : IServer, Ixvera.Proglibs.Ipc2.IProxy
    {
        /// <summary>
        /// Passed to the marshallers so they can build proxies or stubs for interface arguments and
        /// results.
        /// </summary>
        private readonly IInterfaceBrokers mBrokers;
        /// <summary>
        /// Set once, under the lock in ReleaseReferences; the finalizer checks it to skip proxies
        /// already released.
        /// </summary>
        private bool mDisposed;
        /// <summary>
        /// Starts at 1, matching the stub's own initial count; ReleaseReferences sends this total
        /// as the amount the stub subtracts.
        /// </summary>
        private int mReferenceCount = 1;
        private Ixvera.Proglibs.Ipc2.ConnectionHandler mConnectionHandler;  
        /// <summary>
        /// Written as the second header field of every request, after the stub id.
        /// </summary>
        private byte mModuleId;

        public int StubId { get; }

        internal ServerProxy( int stubId, Ixvera.Proglibs.Ipc2.ConnectionHandler connectionHandler, IInterfaceBrokers brokers )
        {
            this.StubId = stubId;
            this.mConnectionHandler = connectionHandler;
            this.mBrokers = brokers;
            // The module id is resolved once here rather than on every call.
            this.mModuleId = this.mConnectionHandler.GetModuleId("colori");

        }

        /// <summary>
        /// Acts only when ReleaseReferences never ran, so a proxy the caller simply drops still
        /// lowers the other side's count. Exceptions are swallowed.
        /// </summary>
        ~ServerProxy()
        {
            try
            {
                if( !this.mDisposed )
                {
                    // Run on the thread pool, so the finalizer thread never waits for the peer's reply.
                    System.Threading.Tasks.Task.Run( this.ReleaseReferences );
                }
            }
            catch( Exception )
            {
                // Don't throw exceptions from the finalizer, we don't want to crash the application
            }
        }

        /// <summary>
        /// Informs the other components in that the objects referenced by this proxy can be freed.
        /// </summary>
        public void ReleaseReferences()
        {
            // The check and the flag are set under one lock, so two callers, or a caller racing
            // the finalizer's task, cannot both get past it; only the first one sends the message.
            lock( this )
            {
                if( this.mDisposed ) return;
                this.mDisposed = true;
            }
            // Runs whether or not connected, so a later message with this stub id creates a fresh
            // proxy instead of reusing this one.
            // Before the count is read: the handler raises a reused proxy's count under its own lock,
            // which RemoveProxy takes, so no reference joins the count after it is sent.
            this.mConnectionHandler.RemoveProxy( this.StubId );

            // Without a connection no message can reach the other side, but the proxy is still
            // removed from the local table above.
            if( this.mConnectionHandler.IsConnected )
            {
                // Send a request to the other end to decrease the reference count of the target object
                Ixvera.Proglibs.Ipc2.ByteStream stream = this.mConnectionHandler.Allocate( 9 + 4 );

                Ixvera.Proglibs.Ipc2.IntMarshaller.Encode( stream.Writer, this.StubId, this.mConnectionHandler );
                Ixvera.Proglibs.Ipc2.ByteMarshaller.Encode( stream.Writer, this.mModuleId, this.mConnectionHandler );
                Ixvera.Proglibs.Ipc2.IntMarshaller.Encode( stream.Writer, (int)FunctionID.SERVER__REMOVE_REF, this.mConnectionHandler );
                // For example, a proxy handed out three times (1 plus two IncreaseReferenceCount
                // calls) sends 3, and the stub subtracts 3 from its count in one step.
                Ixvera.Proglibs.Ipc2.IntMarshaller.Encode( stream.Writer, this.mReferenceCount, this.mConnectionHandler );

                Ixvera.Proglibs.Ipc2.ByteStream reply = this.mConnectionHandler.Send( stream, true );

                // The reply carries no data; it is only freed.
                this.mConnectionHandler.Free( reply );
            }
        }

        /// <summary>
        /// Increases the reference count, prevents IPC communication from deleting the proxy.
        /// </summary>
        public void IncreaseReferenceCount()
        {
            // Takes the same lock as the disposal check in ReleaseReferences.
            lock( this )
            {
                this.mReferenceCount++;
            }
        }

        public Ixvera.Proglibs.Ipc2.ConnectionHandler GetConnectionHandler()
        {
            return this.mConnectionHandler;
        }

        public ISettings GetSettingsServer( string name )
        {
            // The 9 bytes cover the header written first: a 4-byte stub id, a 1-byte module id and
            // a 4-byte function id. Argument sizes are added so Allocate receives the full request
            // length.
            int size = 9;

            size += Ixvera.Proglibs.Ipc2.StringMarshaller.SizeOf( name );

            Ixvera.Proglibs.Ipc2.ByteStream stream = this.mConnectionHandler.Allocate( size );

            Ixvera.Proglibs.Ipc2.IntMarshaller.Encode( stream.Writer, this.StubId, this.mConnectionHandler );
            Ixvera.Proglibs.Ipc2.ByteMarshaller.Encode( stream.Writer, this.mModuleId, this.mConnectionHandler );
            Ixvera.Proglibs.Ipc2.IntMarshaller.Encode( stream.Writer, (int)FunctionID.SERVER_GET_SETTINGS_SERVER, this.mConnectionHandler );
            Ixvera.Proglibs.Ipc2.StringMarshaller.Encode( stream.Writer, name, this.mConnectionHandler );

            Ixvera.Proglibs.Ipc2.ByteStream reply = this.mConnectionHandler.Send( stream, true );

            // A null reply means the connection dropped, which is fatal here because there is a
            // result to decode.
            Ixvera.Proglibs.Dus.Dus.Assert( reply != null, "The connection was lost unexpectedly during method call but 'Server.GetSettingsServer' has a return value or out params!" );

            // The result is decoded before Free, because the reader belongs to the reply stream.
            ISettings retVal = SettingsMarshaller.Decode( reply.Reader, this.mConnectionHandler, this.mBrokers );

            this.mConnectionHandler.Free( reply );

            // Keeps this proxy reachable until the reply has been handled, so its finalizer cannot
            // release the remote reference while the call is still in flight.
            GC.KeepAlive( this );
            return retVal;
        }

        public IConfiguration OpenConfiguration( string name, bool readOnly, bool transactional )
        {
            int size = 9;

            size += Ixvera.Proglibs.Ipc2.StringMarshaller.SizeOf( name );
            size += Ixvera.Proglibs.Ipc2.BoolMarshaller.SizeOf( readOnly );
            size += Ixvera.Proglibs.Ipc2.BoolMarshaller.SizeOf( transactional );

            Ixvera.Proglibs.Ipc2.ByteStream stream = this.mConnectionHandler.Allocate( size );

            Ixvera.Proglibs.Ipc2.IntMarshaller.Encode( stream.Writer, this.StubId, this.mConnectionHandler );
            Ixvera.Proglibs.Ipc2.ByteMarshaller.Encode( stream.Writer, this.mModuleId, this.mConnectionHandler );
            Ixvera.Proglibs.Ipc2.IntMarshaller.Encode( stream.Writer, (int)FunctionID.SERVER_OPEN_CONFIGURATION, this.mConnectionHandler );
            Ixvera.Proglibs.Ipc2.StringMarshaller.Encode( stream.Writer, name, this.mConnectionHandler );
            Ixvera.Proglibs.Ipc2.BoolMarshaller.Encode( stream.Writer, readOnly, this.mConnectionHandler );
            Ixvera.Proglibs.Ipc2.BoolMarshaller.Encode( stream.Writer, transactional, this.mConnectionHandler );

            Ixvera.Proglibs.Ipc2.ByteStream reply = this.mConnectionHandler.Send( stream, true );

            Ixvera.Proglibs.Dus.Dus.Assert( reply != null, "The connection was lost unexpectedly during method call but 'Server.OpenConfiguration' has a return value or out params!" );

            // When this handler is not the server, ConfigurationMarshaller.Decode reads the
            // returned stub id and gets or creates a proxy for it.
            IConfiguration retVal = ConfigurationMarshaller.Decode( reply.Reader, this.mConnectionHandler, this.mBrokers );

            this.mConnectionHandler.Free( reply );

            GC.KeepAlive( this );
            return retVal;
        }

        public void Subscribe( ISubscriber subscriber )
        {
            int size = 9;

            // The subscriber is marshalled as an interface reference, so its size comes from its
            // marshaller and not from its contents.
            size += SubscriberMarshaller.SizeOf( subscriber );

            Ixvera.Proglibs.Ipc2.ByteStream stream = this.mConnectionHandler.Allocate( size );

            Ixvera.Proglibs.Ipc2.IntMarshaller.Encode( stream.Writer, this.StubId, this.mConnectionHandler );
            Ixvera.Proglibs.Ipc2.ByteMarshaller.Encode( stream.Writer, this.mModuleId, this.mConnectionHandler );
            Ixvera.Proglibs.Ipc2.IntMarshaller.Encode( stream.Writer, (int)FunctionID.SERVER_SUBSCRIBE, this.mConnectionHandler );
            SubscriberMarshaller.Encode( stream.Writer, subscriber, this.mConnectionHandler, this.mBrokers );

            Ixvera.Proglibs.Ipc2.ByteStream reply = this.mConnectionHandler.Send( stream, true );

            this.mConnectionHandler.Free( reply );

            // The argument is kept reachable, like this proxy, until the reply has been handled.
            GC.KeepAlive( subscriber );
            GC.KeepAlive( this );
        }

        public void Unsubscribe( ISubscriber subscriber )
        {
            // This mirrors Subscribe; only the function id differs.
            int size = 9;

            size += SubscriberMarshaller.SizeOf( subscriber );

            Ixvera.Proglibs.Ipc2.ByteStream stream = this.mConnectionHandler.Allocate( size );

            Ixvera.Proglibs.Ipc2.IntMarshaller.Encode( stream.Writer, this.StubId, this.mConnectionHandler );
            Ixvera.Proglibs.Ipc2.ByteMarshaller.Encode( stream.Writer, this.mModuleId, this.mConnectionHandler );
            Ixvera.Proglibs.Ipc2.IntMarshaller.Encode( stream.Writer, (int)FunctionID.SERVER_UNSUBSCRIBE, this.mConnectionHandler );
            SubscriberMarshaller.Encode( stream.Writer, subscriber, this.mConnectionHandler, this.mBrokers );

            Ixvera.Proglibs.Ipc2.ByteStream reply = this.mConnectionHandler.Send( stream, true );

            this.mConnectionHandler.Free( reply );

            GC.KeepAlive( subscriber );
            GC.KeepAlive( this );
        }

        public void CreateBackup( string directory, IActionReply actionReply )
        {
            // Both the directory and the reply callback go into the request; the method returns
            // once the reply arrives.
            int size = 9;

            size += Ixvera.Proglibs.Ipc2.StringMarshaller.SizeOf( directory );
            size += ActionReplyMarshaller.SizeOf( actionReply );

            Ixvera.Proglibs.Ipc2.ByteStream stream = this.mConnectionHandler.Allocate( size );

            Ixvera.Proglibs.Ipc2.IntMarshaller.Encode( stream.Writer, this.StubId, this.mConnectionHandler );
            Ixvera.Proglibs.Ipc2.ByteMarshaller.Encode( stream.Writer, this.mModuleId, this.mConnectionHandler );
            Ixvera.Proglibs.Ipc2.IntMarshaller.Encode( stream.Writer, (int)FunctionID.SERVER_CREATE_BACKUP, this.mConnectionHandler );
            Ixvera.Proglibs.Ipc2.StringMarshaller.Encode( stream.Writer, directory, this.mConnectionHandler );
            ActionReplyMarshaller.Encode( stream.Writer, actionReply, this.mConnectionHandler, this.mBrokers );

            Ixvera.Proglibs.Ipc2.ByteStream reply = this.mConnectionHandler.Send( stream, true );

            this.mConnectionHandler.Free( reply );

            GC.KeepAlive( actionReply );
            GC.KeepAlive( this );
        }

        public void RestoreBackup( string directory, bool calibration, IActionReply actionReply )
        {
            // The arguments are written in the order ServerStub decodes them: directory,
            // calibration, then actionReply. Changing the order on one side without the other
            // misreads the stream.
            int size = 9;

            size += Ixvera.Proglibs.Ipc2.StringMarshaller.SizeOf( directory );
            size += Ixvera.Proglibs.Ipc2.BoolMarshaller.SizeOf( calibration );
            size += ActionReplyMarshaller.SizeOf( actionReply );

            Ixvera.Proglibs.Ipc2.ByteStream stream = this.mConnectionHandler.Allocate( size );

            Ixvera.Proglibs.Ipc2.IntMarshaller.Encode( stream.Writer, this.StubId, this.mConnectionHandler );
            Ixvera.Proglibs.Ipc2.ByteMarshaller.Encode( stream.Writer, this.mModuleId, this.mConnectionHandler );
            Ixvera.Proglibs.Ipc2.IntMarshaller.Encode( stream.Writer, (int)FunctionID.SERVER_RESTORE_BACKUP, this.mConnectionHandler );
            Ixvera.Proglibs.Ipc2.StringMarshaller.Encode( stream.Writer, directory, this.mConnectionHandler );
            Ixvera.Proglibs.Ipc2.BoolMarshaller.Encode( stream.Writer, calibration, this.mConnectionHandler );
            ActionReplyMarshaller.Encode( stream.Writer, actionReply, this.mConnectionHandler, this.mBrokers );

            Ixvera.Proglibs.Ipc2.ByteStream reply = this.mConnectionHandler.Send( stream, true );

            this.mConnectionHandler.Free( reply );

            GC.KeepAlive( actionReply );
            GC.KeepAlive( this );
        }

        public void RestoreDefault( Continent continent )
        {
            int size = 9;

            // Continent is marshalled without brokers, as a plain value rather than an interface
            // reference.
            size += ContinentMarshaller.SizeOf( continent );

            Ixvera.Proglibs.Ipc2.ByteStream stream = this.mConnectionHandler.Allocate( size );

            Ixvera.Proglibs.Ipc2.IntMarshaller.Encode( stream.Writer, this.StubId, this.mConnectionHandler );
            Ixvera.Proglibs.Ipc2.ByteMarshaller.Encode( stream.Writer, this.mModuleId, this.mConnectionHandler );
            Ixvera.Proglibs.Ipc2.IntMarshaller.Encode( stream.Writer, (int)FunctionID.SERVER_RESTORE_DEFAULT, this.mConnectionHandler );
            ContinentMarshaller.Encode( stream.Writer, continent, this.mConnectionHandler );

            Ixvera.Proglibs.Ipc2.ByteStream reply = this.mConnectionHandler.Send( stream, true );

            this.mConnectionHandler.Free( reply );

            GC.KeepAlive( this );
        }

        public bool CreateReport( string file, System.Collections.Generic.List<CmSetNameMapping> cmSetNameMappings )
        {
            int size = 9;

            size += Ixvera.Proglibs.Ipc2.StringMarshaller.SizeOf( file );
            size += CmSetNameMappingListMarshaller.SizeOf( cmSetNameMappings );

            Ixvera.Proglibs.Ipc2.ByteStream stream = this.mConnectionHandler.Allocate( size );

            Ixvera.Proglibs.Ipc2.IntMarshaller.Encode( stream.Writer, this.StubId, this.mConnectionHandler );
            Ixvera.Proglibs.Ipc2.ByteMarshaller.Encode( stream.Writer, this.mModuleId, this.mConnectionHandler );
            Ixvera.Proglibs.Ipc2.IntMarshaller.Encode( stream.Writer, (int)FunctionID.SERVER_CREATE_REPORT, this.mConnectionHandler );
            Ixvera.Proglibs.Ipc2.StringMarshaller.Encode( stream.Writer, file, this.mConnectionHandler );
            CmSetNameMappingListMarshaller.Encode( stream.Writer, cmSetNameMappings, this.mConnectionHandler, this.mBrokers );

            Ixvera.Proglibs.Ipc2.ByteStream reply = this.mConnectionHandler.Send( stream, true );

            // The returned bool has to be read from the reply, so a lost connection is asserted on
            // here just as in the other value-returning calls.
            Ixvera.Proglibs.Dus.Dus.Assert( reply != null, "The connection was lost unexpectedly during method call but 'Server.CreateReport' has a return value or out params!" );

            bool retVal = Ixvera.Proglibs.Ipc2.BoolMarshaller.Decode( reply.Reader, this.mConnectionHandler );

            this.mConnectionHandler.Free( reply );

            GC.KeepAlive( this );
            return retVal;
        }
    }
}
