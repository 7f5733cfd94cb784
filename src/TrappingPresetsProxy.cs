/*
 * Stands in for an ITrappingPresets object on the other end of the connection, turning each call
 * into a request and a decoded reply. Every request starts with StubId, the module id for "colori"
 * and a function id, followed by the arguments in the order the stub decodes them. The methods
 * that return values assert that a reply arrived, decode the result from it, then free the reply
 * buffer. Lifetime follows the listener proxy's counting: IncreaseReferenceCount adds references,
 * and ReleaseReferences runs once, directly or from the finalizer. It unregisters the proxy and
 * reports the whole count in one REMOVE_REF request.
 */
using System;
using System.Collections.Generic;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    class TrappingPresetsProxy : ITrappingPresets, IProxy
    {
        /// <summary>
        /// Set once under lock(this) by the first ReleaseReferences; it also stops the finalizer
        /// from scheduling a second release.
        /// </summary>
        private bool mDisposed = false;
        private ConnectionHandler mConnectionHandler;
        private readonly IInterfaceBrokers mBrokers;
        /// <summary>
        /// Fetched once in the constructor and written after StubId in every request.
        /// </summary>
        private byte mModuleId;
      public int StubId { get; }
        /// <summary>
        /// Starts at 1 for the creating reference; the sum is sent once in REMOVE_REF rather than
        /// one message per reference.
        /// </summary>
        private int mReferenceCount = 1;

        internal TrappingPresetsProxy(int stubId, ConnectionHandler connectionHandler, IInterfaceBrokers brokers)
        {
            StubId = stubId;
            mConnectionHandler = connectionHandler;
            mBrokers = brokers;
            mModuleId = mConnectionHandler.GetModuleId("colori");
        }

        ~TrappingPresetsProxy()
        {
            // Exceptions are swallowed because one escaping a finalizer would end the process.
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

        public void ReleaseReferences()
        {
            // Test and set under the lock, so concurrent callers and the finalizer's task release
            // only once.
            lock (this)
            {
                if (mDisposed) return;
                mDisposed = true;
            }
            // Before the count is read: the handler raises a reused proxy's count under its own lock,
            // which RemoveProxy takes, so no reference joins the count after it is sent.
            mConnectionHandler.RemoveProxy(this.StubId);
            // When the connection is down, no REMOVE_REF is sent, but the proxy is still dropped
            // from the handler's table above.
            if (mConnectionHandler.IsConnected)
            {
                // Header plus one 4-byte int for the reference count.
                ByteStream stream = mConnectionHandler.Allocate(4 + 5 + 4);
                IntMarshaller.Encode(stream.Writer, StubId, mConnectionHandler);
                ByteMarshaller.Encode(stream.Writer, mModuleId, mConnectionHandler);
                IntMarshaller.Encode(stream.Writer, (int)FunctionID.TRAPPINGPRESETS__REMOVE_REF, mConnectionHandler);
                // The whole count goes in one message, e.g. 1 from creation plus two increases
                // sends 3.
                IntMarshaller.Encode(stream.Writer, mReferenceCount, mConnectionHandler);
                ByteStream recieved = mConnectionHandler.Send(stream, true);
                mConnectionHandler.Free(recieved);
            }
        }

        public void IncreaseReferenceCount()
        {
            lock (this)
            {
                ++mReferenceCount;
            }
        }


      public GetTrappingPresetResult Get( string name )
      {
         // 4 + 5 covers the header of stub id, module id and function id; the name's encoded size
         // is added next.
         const int static_data_size = 4 + 5;
         int data_size = static_data_size;
         data_size += StringMarshaller.SizeOf(name);

         ByteStream stream = mConnectionHandler.Allocate(data_size);

         IntMarshaller.Encode(stream.Writer, StubId, mConnectionHandler);
         ByteMarshaller.Encode(stream.Writer, mModuleId, mConnectionHandler);
         IntMarshaller.Encode(stream.Writer, (int)FunctionID.TRAPPINGPRESETS_GET, mConnectionHandler );
         StringMarshaller.Encode(stream.Writer, name, mConnectionHandler);
         ByteStream received = mConnectionHandler.Send(stream, true);
         // A null reply means the connection dropped, and there would be nothing to decode, so
         // this asserts.
         Ixvera.Proglibs.Dus.Dus.Assert(received != null, @"The connection was lost unexpectedly during method call but 'TrappingPresets.Get' has a return value or out params!");

         // The reply holds only the encoded result, as written by the stub's TRAPPINGPRESETS_GET
         // case.
         var result = GetTrappingPresetResultMarshaller.Decode(received.Reader, mConnectionHandler, mBrokers);

         mConnectionHandler.Free(received);

         // Keeps the proxy reachable until the reply has been decoded, so the finalizer cannot
         // release it mid-call.
         GC.KeepAlive(this);
         return result;
      }

      /// <summary>
      /// Takes no arguments, so the request is the header alone.
      /// </summary>
      public List<TrappingPresetInfo> GetNames()
      {
         const int static_data_size = 4 + 5;
         int data_size = static_data_size;
         ByteStream stream = mConnectionHandler.Allocate(data_size);

         IntMarshaller.Encode(stream.Writer, StubId, mConnectionHandler);
         ByteMarshaller.Encode(stream.Writer, mModuleId, mConnectionHandler);
         IntMarshaller.Encode(stream.Writer, (int)FunctionID.TRAPPINGPRESETS_GET_NAMES, mConnectionHandler );
         ByteStream received = mConnectionHandler.Send(stream, true);
         Ixvera.Proglibs.Dus.Dus.Assert(received != null, @"The connection was lost unexpectedly during method call but 'TrappingPresets.GetNames' has a return value or out params!");

         // Decoded from the reply that the stub sized with
         // TrappingPresetInfoListMarshaller.SizeOf.
         var result = TrappingPresetInfoListMarshaller.Decode(received.Reader, mConnectionHandler, mBrokers);

         mConnectionHandler.Free(received);

         GC.KeepAlive(this);
         return result;
      }

      public AddTrappingPresetResult AddTrappingPreset( string name, TrappingSettings trappingSettings )
      {
         const int static_data_size = 4 + 5;
         int data_size = static_data_size;
         data_size += StringMarshaller.SizeOf(name);
         // Both argument sizes are added so the buffer fits the name followed by the settings.
         data_size += TrappingSettingsMarshaller.SizeOf(trappingSettings);

         ByteStream stream = mConnectionHandler.Allocate(data_size);

         IntMarshaller.Encode(stream.Writer, StubId, mConnectionHandler);
         ByteMarshaller.Encode(stream.Writer, mModuleId, mConnectionHandler);
         IntMarshaller.Encode(stream.Writer, (int)FunctionID.TRAPPINGPRESETS_ADD_TRAPPING_PRESET, mConnectionHandler );
         StringMarshaller.Encode(stream.Writer, name, mConnectionHandler);
         TrappingSettingsMarshaller.Encode(stream.Writer, trappingSettings, mConnectionHandler, mBrokers);
         ByteStream received = mConnectionHandler.Send(stream, true);
         Ixvera.Proglibs.Dus.Dus.Assert(received != null, @"The connection was lost unexpectedly during method call but 'TrappingPresets.AddTrappingPreset' has a return value or out params!");

         // Decoded without brokers, matching the stub's encoder for this result, which takes none
         // either.
         var result = AddTrappingPresetResultMarshaller.Decode(received.Reader, mConnectionHandler);

         mConnectionHandler.Free(received);

         GC.KeepAlive(this);
         return result;
      }

      /// <summary>
      /// Same layout as AddTrappingPreset, differing only in function id and result type.
      /// </summary>
      public UpdateTrappingPresetResult UpdateTrappingPreset( string name, TrappingSettings trappingSettings )
      {
         const int static_data_size = 4 + 5;
         int data_size = static_data_size;
         data_size += StringMarshaller.SizeOf(name);
         data_size += TrappingSettingsMarshaller.SizeOf(trappingSettings);

         ByteStream stream = mConnectionHandler.Allocate(data_size);

         IntMarshaller.Encode(stream.Writer, StubId, mConnectionHandler);
         ByteMarshaller.Encode(stream.Writer, mModuleId, mConnectionHandler);
         IntMarshaller.Encode(stream.Writer, (int)FunctionID.TRAPPINGPRESETS_UPDATE_TRAPPING_PRESET, mConnectionHandler );
         StringMarshaller.Encode(stream.Writer, name, mConnectionHandler);
         TrappingSettingsMarshaller.Encode(stream.Writer, trappingSettings, mConnectionHandler, mBrokers);
         ByteStream received = mConnectionHandler.Send(stream, true);
         Ixvera.Proglibs.Dus.Dus.Assert(received != null, @"The connection was lost unexpectedly during method call but 'TrappingPresets.UpdateTrappingPreset' has a return value or out params!");

         // Like the add result, this type is decoded without brokers.
         var result = UpdateTrappingPresetResultMarshaller.Decode(received.Reader, mConnectionHandler);

         mConnectionHandler.Free(received);

         GC.KeepAlive(this);
         return result;
      }

      /// <summary>
      /// The request carries only the name; the reply is one encoded bool, returned as is.
      /// </summary>
      public bool Remove( string name )
      {
         const int static_data_size = 4 + 5;
         int data_size = static_data_size;
         data_size += StringMarshaller.SizeOf(name);

         ByteStream stream = mConnectionHandler.Allocate(data_size);

         IntMarshaller.Encode(stream.Writer, StubId, mConnectionHandler);
         ByteMarshaller.Encode(stream.Writer, mModuleId, mConnectionHandler);
         IntMarshaller.Encode(stream.Writer, (int)FunctionID.TRAPPINGPRESETS_REMOVE, mConnectionHandler );
         StringMarshaller.Encode(stream.Writer, name, mConnectionHandler);
         ByteStream received = mConnectionHandler.Send(stream, true);
         Ixvera.Proglibs.Dus.Dus.Assert(received != null, @"The connection was lost unexpectedly during method call but 'TrappingPresets.Remove' has a return value or out params!");

         var result = BoolMarshaller.Decode(received.Reader, mConnectionHandler);

         mConnectionHandler.Free(received);

         GC.KeepAlive(this);
         return result;
      }

    }
}
