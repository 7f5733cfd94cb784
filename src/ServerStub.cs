/*
 * Receives requests addressed to one IServer instance and dispatches them by function id. Each
 * case decodes the arguments in the order the proxy wrote them, frees the request, calls Instance,
 * and builds a reply sized from the result's marshaller. SERVER__CONNECT answers with the instance
 * itself plus a version string. SERVER__REMOVE_REF lowers the reference count through the
 * connection handler. Receive returns the reply stream, which is empty for methods without a
 * result.
 */
namespace Ixvera.IFace.Colori
{
    using System;

    /// <summary>
    /// Stub class for interface Server. Used internally for IPC communication.
    /// </summary>
    internal class ServerStub : Ixvera.Proglibs.Ipc2.IStub
    {
        private readonly Ixvera.Proglibs.Ipc2.ConnectionHandler mConnection;
        private readonly IInterfaceBrokers mBrokers;
        private readonly byte mModuleId;
        /// <summary>
        /// Sent after the instance in the SERVER__CONNECT reply.
        /// </summary>
        private const string SERVER_VERSION = "12.0.0";
        /// <summary>
        /// Starts at 1, like the proxy's count; the proxy later returns its full total through
        /// SERVER__REMOVE_REF.
        /// </summary>
        private int mReferenceCount = 1;

        internal ServerStub(object key, int id, Ixvera.Proglibs.Ipc2.ConnectionHandler ch, IInterfaceBrokers brokers, IServer instance)
        {
            this.mModuleId = ch.GetModuleId("colori");
            this.Key = key;
            this.Id = id;
            this.mConnection = ch;
            this.mBrokers = brokers;
            this.Instance = instance;
        }

        internal IServer Instance { get; }
        public int Id { get; }

        public object Key { get; }

        /// <summary>
        /// Returns true for every method id.
        /// </summary>
        public bool LogCall( int methodId )
        {
            return true;
        }

        public Ixvera.Proglibs.Ipc2.ByteStream Receive( Ixvera.Proglibs.Ipc2.ByteStream data, Ixvera.Proglibs.Ipc2.ConnectionHandler ch )
        {
            Ixvera.Proglibs.Ipc2.ByteStream replyData = null;
          
            // Reads past the module id byte; its value is not used, and only the function id that
            // follows selects the case.
            Ixvera.Proglibs.Ipc2.ByteMarshaller.Decode( data.Reader, ch );

            int methodId = Ixvera.Proglibs.Ipc2.IntMarshaller.Decode( data.Reader, ch );
            FunctionID methodEnum = (FunctionID)methodId;

            switch( methodEnum )
            {
                  case FunctionID.SERVER__CONNECT:
                    {
                        int size = 0;

                        // The reply holds the marshalled instance followed by the version string,
                        // so both sizes are summed before allocating.
                        size += ServerMarshaller.SizeOf( this.Instance );
                        size += Ixvera.Proglibs.Ipc2.StringMarshaller.SizeOf( SERVER_VERSION );

                        replyData = ch.Allocate( size );

                        // The request carries no arguments here, so it can be freed right away.
                        ch.Free( data );

                        ServerMarshaller.Encode( replyData.Writer, this.Instance, ch, mBrokers );
                        Ixvera.Proglibs.Ipc2.StringMarshaller.Encode( replyData.Writer, SERVER_VERSION, ch );

                  }
                  break;

                  case FunctionID.SERVER__REMOVE_REF:
                  {
                        // The amount must be read before the request is freed.
                        int amount = Ixvera.Proglibs.Ipc2.IntMarshaller.Decode( data.Reader, ch );

                        this.DecreaseReferenceCountLocked( amount );

                        replyData= ch.Allocate( 0 );

                        ch.Free( data );
                  }
                  break;

                  case FunctionID.SERVER_GET_SETTINGS_SERVER:
                    {
                        string name = Ixvera.Proglibs.Ipc2.StringMarshaller.Decode( data.Reader, ch );

                        // Every argument is decoded before Free, and the request is released
                        // before Instance is called rather than held for the call's duration.
                        ch.Free( data );

                        ISettings result = this.Instance.GetSettingsServer( name );

                        int size = 0;

                        size += SettingsMarshaller.SizeOf( result );

                        replyData = ch.Allocate( size );

                        SettingsMarshaller.Encode( replyData.Writer, result, ch, this.mBrokers );

                  }
                  break;

                  case FunctionID.SERVER_OPEN_CONFIGURATION:
                    {
                        string name = Ixvera.Proglibs.Ipc2.StringMarshaller.Decode( data.Reader, ch );
                        bool readOnly = Ixvera.Proglibs.Ipc2.BoolMarshaller.Decode( data.Reader, ch );
                        bool transactional = Ixvera.Proglibs.Ipc2.BoolMarshaller.Decode( data.Reader, ch );

                        ch.Free( data );

                        IConfiguration result = this.Instance.OpenConfiguration( name, readOnly, transactional );

                        int size = 0;

                        // This is a fixed 4 bytes, because only a stub id is written for the
                        // configuration.
                        size += ConfigurationMarshaller.SizeOf( result );

                        replyData = ch.Allocate( size );

                        // On the server Encode registers the returned configuration as a stub and
                        // writes its id for the caller to turn into a proxy.
                        ConfigurationMarshaller.Encode( replyData.Writer, result, ch, this.mBrokers );

                  }
                  break;

                  case FunctionID.SERVER_SUBSCRIBE:
                    {
                        ISubscriber subscriber = SubscriberMarshaller.Decode( data.Reader, ch, this.mBrokers );

                        ch.Free( data );

                        this.Instance.Subscribe( subscriber );

                        int size = 0;

                        // A zero-size reply is still allocated and returned, so the caller gets a
                        // reply stream for methods without a result too.
                        replyData = ch.Allocate( size );

                  }
                  break;

                  case FunctionID.SERVER_UNSUBSCRIBE:
                    {
                        ISubscriber subscriber = SubscriberMarshaller.Decode( data.Reader, ch, this.mBrokers );

                        ch.Free( data );

                        this.Instance.Unsubscribe( subscriber );

                        int size = 0;

                        replyData = ch.Allocate( size );

                  }
                  break;

                  case FunctionID.SERVER_CREATE_BACKUP:
                    {
                        string directory = Ixvera.Proglibs.Ipc2.StringMarshaller.Decode( data.Reader, ch );
                        IActionReply actionReply = ActionReplyMarshaller.Decode( data.Reader, ch, this.mBrokers );

                        ch.Free( data );

                        this.Instance.CreateBackup( directory, actionReply );

                        int size = 0;

                        replyData = ch.Allocate( size );

                  }
                  break;

                  case FunctionID.SERVER_RESTORE_BACKUP:
                    {
                        string directory = Ixvera.Proglibs.Ipc2.StringMarshaller.Decode( data.Reader, ch );
                        bool calibration = Ixvera.Proglibs.Ipc2.BoolMarshaller.Decode( data.Reader, ch );
                        IActionReply actionReply = ActionReplyMarshaller.Decode( data.Reader, ch, this.mBrokers );

                        ch.Free( data );

                        this.Instance.RestoreBackup( directory, calibration, actionReply );

                        int size = 0;

                        replyData = ch.Allocate( size );

                  }
                  break;

                  case FunctionID.SERVER_RESTORE_DEFAULT:
                    {
                        Continent continent = ContinentMarshaller.Decode( data.Reader, ch );

                        ch.Free( data );

                        this.Instance.RestoreDefault( continent );

                        int size = 0;

                        replyData = ch.Allocate( size );

                  }
                  break;

                  case FunctionID.SERVER_CREATE_REPORT:
                    {
                        string file = Ixvera.Proglibs.Ipc2.StringMarshaller.Decode( data.Reader, ch );
                        // The list is decoded after the file name, matching the order in which the
                        // proxy encodes them.
                        System.Collections.Generic.List<CmSetNameMapping> cmSetNameMappings = CmSetNameMappingListMarshaller.Decode( data.Reader, ch, this.mBrokers );

                        ch.Free( data );

                        bool result = this.Instance.CreateReport( file, cmSetNameMappings );

                        int size = 0;

                        size += Ixvera.Proglibs.Ipc2.BoolMarshaller.SizeOf( result );

                        replyData = ch.Allocate( size );

                        // The reply holds only the bool result, written into a buffer sized by
                        // BoolMarshaller.SizeOf.
                        Ixvera.Proglibs.Ipc2.BoolMarshaller.Encode( replyData.Writer, result, ch );

                  }
                  break;

                default:
                    // An unknown function id is reported through Fatal instead of producing a
                    // reply.
                    Ixvera.Proglibs.Dus.Dus.Fatal( "Unsupported method: " + methodId );
                    break;
            }

            return replyData;
        }

        public void IncreaseReferenceCount()
        {
            this.mReferenceCount++;
        }

        public int DecreaseReferenceCount(int amount)
        {
            // For example, a count of 1 raised twice to 3, then given an amount of 3, becomes 0,
            // and 0 is returned; anything below 0 trips the assertion.
            mReferenceCount -= amount;

            Ixvera.Proglibs.Dus.Dus.Assert( mReferenceCount >= 0, "Negative reference count" );

            return mReferenceCount;
        }

        private void DecreaseReferenceCountLocked(int amount)
        {
            // The decrement is handed to the connection handler, together with this stub and the
            // IServer type, instead of calling DecreaseReferenceCount directly.
            this.mConnection.DecreaseStubReferenceCount( this, amount, typeof( IServer ) );
        }

    }
}
