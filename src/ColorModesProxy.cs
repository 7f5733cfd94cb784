/*
 * Stands in for a color-modes collection on the other side of the connection. Each interface
 * method writes a request of stub id, module byte and function id, then its arguments in
 * declaration order. It sends the request through the connection handler, decodes the result from
 * the reply and frees the reply buffer. The proxy also counts the references it holds.
 * ReleaseReferences, called directly or queued by the finalizer, removes the proxy from the
 * handler and returns that whole count to the stub in one remove-ref message.
 */
using System;
using System.Collections.Generic;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    // Unique Proxy Backend Implementation

    internal class ColorModesProxy : Ixvera.IFace.Colori.IColorModes, Ixvera.Proglibs.Ipc2.IProxy
    {
        /// <summary>
        /// Set once, under the lock in ReleaseReferences. The finalizer reads it only to skip
        /// queuing a release that has already happened.
        /// </summary>
        private bool mDisposed = false;
        private Ixvera.Proglibs.Ipc2.ConnectionHandler mConnectionHandler;
        private readonly IInterfaceBrokers mBrokers;
        /// <summary>
        /// Looked up once for the "colori" module and written after the stub id in every request
        /// this proxy sends.
        /// </summary>
        private byte mModuleId;

        /// <summary>
        /// Id of the remote stub every request is addressed to. ColorModesMarshaller also writes
        /// this id when the proxy is passed back to the peer.
        /// </summary>
        public int StubId { get; }

        /// <summary>
        /// Starts at one for the reference that created the proxy and rises by one on each
        /// IncreaseReferenceCount. For example, two reuses make it 3, and 3 is the amount sent on
        /// release.
        /// </summary>
        private int mReferenceCount = 1;

        internal ColorModesProxy(int stubId, ConnectionHandler connectionHandler, IInterfaceBrokers brokers)
        {
            StubId = stubId;
            mConnectionHandler = connectionHandler;
            mBrokers = brokers;
            mModuleId = mConnectionHandler.GetModuleId("colori");
        }

        ~ColorModesProxy()
        {
            // Any exception is swallowed, because in .NET an exception escaping a finalizer ends
            // the process.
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
        /// Testing and setting the flag under the lock means repeated or concurrent calls,
        /// including the one the finalizer queues, send the remove-ref at most once.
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
            // If the connection is gone, nothing is sent, but the proxy has still been removed
            // from the handler and marked disposed.
            if (mConnectionHandler.IsConnected)
            {
                // 13 bytes: the 9-byte header (4-byte stub id, 1-byte module id, 4-byte function
                // id) plus the 4-byte reference count.
                ByteStream toSend = mConnectionHandler.Allocate(13);

                IntMarshaller.Encode(toSend.Writer, StubId, mConnectionHandler);
                ByteMarshaller.Encode(toSend.Writer, mModuleId, mConnectionHandler);
                IntMarshaller.Encode(toSend.Writer, (int)Ixvera.IFace.Colori.FunctionID.COLORMODES__REMOVE_REF, mConnectionHandler);
                // The whole count goes in one message, so the stub subtracts every reference this
                // proxy held in a single step. The stub asserts its own count never drops below
                // zero.
                IntMarshaller.Encode(toSend.Writer, mReferenceCount, mConnectionHandler);
                ByteStream returnstream = mConnectionHandler.Send(toSend, true);

                // The remove-ref reply carries no data and is only freed.
                mConnectionHandler.Free(returnstream);
            }
        }

        /// <summary>
        /// Takes the same lock that guards the disposed flag in ReleaseReferences.
        /// </summary>
        public void IncreaseReferenceCount()
        {
            lock (this)
            {
                ++mReferenceCount;
            }
        }

        //  Methods
        public List<String> GetNames()
        {
            // With no arguments, the request is only the 9-byte header, so the allocation is
            // exactly 9.
            int size = 0;
            size += 9;  // message header size

            //This method does not support any parameters of supported input or complex types:
            ByteStream toSend = mConnectionHandler.Allocate(size);
            // Header order is stub id, module byte, function id. The stub reads the module byte
            // and then the function id, so this order must not change.
            IntMarshaller.Encode(toSend.Writer, StubId, mConnectionHandler);
            ByteMarshaller.Encode(toSend.Writer, mModuleId, mConnectionHandler);
            IntMarshaller.Encode(toSend.Writer, (int)Ixvera.IFace.Colori.FunctionID.COLORMODES_GET_NAMES, mConnectionHandler);

            // A null reply means the connection dropped mid-call. Because a result is expected,
            // the assert below reports it before any decoding.
            ByteStream returnstream = mConnectionHandler.Send(toSend, true);
            Ixvera.Proglibs.Dus.Dus.Assert(returnstream != null,
		    "The connection was lost unexpectedly during method call but 'ColorModes.GetNames' has a return value or out params!");

            List<String>		names = NameListMarshaller.Decode(returnstream.Reader, mConnectionHandler, mBrokers);

            // Freed only after decoding, because the decoder reads from this buffer.
            mConnectionHandler.Free(returnstream);

            // Keeps the proxy reachable until the reply has been read, so the finalizer cannot
            // queue a remove-ref and release the remote stub while the call is still in flight.
            GC.KeepAlive(this);
            return names;
        }

        public List<String> Find(String filter)
        {
            int size = 0;
            size += 9;  // message header size

            // Each string argument adds its own encoded size on top of the header. This must cover
            // exactly what StringMarshaller.Encode writes below.
            size += Ixvera.Proglibs.Ipc2.StringMarshaller.SizeOf(filter);
            ByteStream toSend = mConnectionHandler.Allocate(size);
            IntMarshaller.Encode(toSend.Writer, StubId, mConnectionHandler);
            ByteMarshaller.Encode(toSend.Writer, mModuleId, mConnectionHandler);
            IntMarshaller.Encode(toSend.Writer, (int)Ixvera.IFace.Colori.FunctionID.COLORMODES_FIND, mConnectionHandler);

            // Arguments follow the header in the same order the stub decodes them.
            Ixvera.Proglibs.Ipc2.StringMarshaller.Encode(toSend.Writer, filter, mConnectionHandler);

            ByteStream returnstream = mConnectionHandler.Send(toSend, true);
            Ixvera.Proglibs.Dus.Dus.Assert(returnstream != null,
		    "The connection was lost unexpectedly during method call but 'ColorModes.Find' has a return value or out params!");

            List<String>		names = NameListMarshaller.Decode(returnstream.Reader, mConnectionHandler, mBrokers);

            mConnectionHandler.Free(returnstream);

            GC.KeepAlive(this);
            return names;
        }

        public Boolean Contains(String name)
        {
            int size = 0;
            size += 9;  // message header size

            size += Ixvera.Proglibs.Ipc2.StringMarshaller.SizeOf(name);
            ByteStream toSend = mConnectionHandler.Allocate(size);
            IntMarshaller.Encode(toSend.Writer, StubId, mConnectionHandler);
            ByteMarshaller.Encode(toSend.Writer, mModuleId, mConnectionHandler);
            IntMarshaller.Encode(toSend.Writer, (int)Ixvera.IFace.Colori.FunctionID.COLORMODES_CONTAINS, mConnectionHandler);

            Ixvera.Proglibs.Ipc2.StringMarshaller.Encode(toSend.Writer, name, mConnectionHandler);

            ByteStream returnstream = mConnectionHandler.Send(toSend, true);
            Ixvera.Proglibs.Dus.Dus.Assert(returnstream != null,
		    "The connection was lost unexpectedly during method call but 'ColorModes.Contains' has a return value or out params!");

            // The stub's reply for Contains holds only this boolean.
            Boolean		contains = Ixvera.Proglibs.Ipc2.BoolMarshaller.Decode(returnstream.Reader, mConnectionHandler);

            mConnectionHandler.Free(returnstream);

            GC.KeepAlive(this);
            return contains;
        }

        public IColorMode Get(String name)
        {
            int size = 0;
            size += 9;  // message header size

            size += Ixvera.Proglibs.Ipc2.StringMarshaller.SizeOf(name);
            ByteStream toSend = mConnectionHandler.Allocate(size);
            IntMarshaller.Encode(toSend.Writer, StubId, mConnectionHandler);
            ByteMarshaller.Encode(toSend.Writer, mModuleId, mConnectionHandler);
            IntMarshaller.Encode(toSend.Writer, (int)Ixvera.IFace.Colori.FunctionID.COLORMODES_GET, mConnectionHandler);

            Ixvera.Proglibs.Ipc2.StringMarshaller.Encode(toSend.Writer, name, mConnectionHandler);

            ByteStream returnstream = mConnectionHandler.Send(toSend, true);
            Ixvera.Proglibs.Dus.Dus.Assert(returnstream != null,
		    "The connection was lost unexpectedly during method call but 'ColorModes.Get' has a return value or out params!");

            IColorMode		colorMode = Ixvera.IFace.Colori.ColorModeMarshaller.Decode(returnstream.Reader, mConnectionHandler, mBrokers);

            mConnectionHandler.Free(returnstream);

            GC.KeepAlive(this);
            return colorMode;
        }

        public Boolean Add(String name, String devicergbprofile, String devicecmykprofile)
        {
            int size = 0;
            size += 9;  // message header size

            size += Ixvera.Proglibs.Ipc2.StringMarshaller.SizeOf(name);
            size += Ixvera.Proglibs.Ipc2.StringMarshaller.SizeOf(devicergbprofile);
            size += Ixvera.Proglibs.Ipc2.StringMarshaller.SizeOf(devicecmykprofile);
            ByteStream toSend = mConnectionHandler.Allocate(size);
            IntMarshaller.Encode(toSend.Writer, StubId, mConnectionHandler);
            ByteMarshaller.Encode(toSend.Writer, mModuleId, mConnectionHandler);
            IntMarshaller.Encode(toSend.Writer, (int)Ixvera.IFace.Colori.FunctionID.COLORMODES_ADD, mConnectionHandler);

            // The stub decodes name, RGB profile and CMYK profile in this order, so swapping two
            // of these writes would swap the values on the other side.
            Ixvera.Proglibs.Ipc2.StringMarshaller.Encode(toSend.Writer, name, mConnectionHandler);
            Ixvera.Proglibs.Ipc2.StringMarshaller.Encode(toSend.Writer, devicergbprofile, mConnectionHandler);
            Ixvera.Proglibs.Ipc2.StringMarshaller.Encode(toSend.Writer, devicecmykprofile, mConnectionHandler);

            ByteStream returnstream = mConnectionHandler.Send(toSend, true);
            Ixvera.Proglibs.Dus.Dus.Assert(returnstream != null,
		    "The connection was lost unexpectedly during method call but 'ColorModes.Add' has a return value or out params!");

            Boolean		added = Ixvera.Proglibs.Ipc2.BoolMarshaller.Decode(returnstream.Reader, mConnectionHandler);

            mConnectionHandler.Free(returnstream);

            GC.KeepAlive(this);
            return added;
        }

        public Boolean Remove(String name)
        {
            int size = 0;
            size += 9;  // message header size

            size += Ixvera.Proglibs.Ipc2.StringMarshaller.SizeOf(name);
            ByteStream toSend = mConnectionHandler.Allocate(size);
            IntMarshaller.Encode(toSend.Writer, StubId, mConnectionHandler);
            ByteMarshaller.Encode(toSend.Writer, mModuleId, mConnectionHandler);
            IntMarshaller.Encode(toSend.Writer, (int)Ixvera.IFace.Colori.FunctionID.COLORMODES_REMOVE, mConnectionHandler);

            Ixvera.Proglibs.Ipc2.StringMarshaller.Encode(toSend.Writer, name, mConnectionHandler);

            ByteStream returnstream = mConnectionHandler.Send(toSend, true);
            Ixvera.Proglibs.Dus.Dus.Assert(returnstream != null,
		    "The connection was lost unexpectedly during method call but 'ColorModes.Remove' has a return value or out params!");

            Boolean		removed = Ixvera.Proglibs.Ipc2.BoolMarshaller.Decode(returnstream.Reader, mConnectionHandler);

            mConnectionHandler.Free(returnstream);

            GC.KeepAlive(this);
            return removed;
        }

        public Boolean Rename(String oldname, String newname)
        {
            int size = 0;
            size += 9;  // message header size

            size += Ixvera.Proglibs.Ipc2.StringMarshaller.SizeOf(oldname);
            size += Ixvera.Proglibs.Ipc2.StringMarshaller.SizeOf(newname);
            ByteStream toSend = mConnectionHandler.Allocate(size);
            IntMarshaller.Encode(toSend.Writer, StubId, mConnectionHandler);
            ByteMarshaller.Encode(toSend.Writer, mModuleId, mConnectionHandler);
            IntMarshaller.Encode(toSend.Writer, (int)Ixvera.IFace.Colori.FunctionID.COLORMODES_RENAME, mConnectionHandler);

            // Old name first, new name second, matching the order in which the stub decodes them.
            Ixvera.Proglibs.Ipc2.StringMarshaller.Encode(toSend.Writer, oldname, mConnectionHandler);
            Ixvera.Proglibs.Ipc2.StringMarshaller.Encode(toSend.Writer, newname, mConnectionHandler);

            ByteStream returnstream = mConnectionHandler.Send(toSend, true);
            Ixvera.Proglibs.Dus.Dus.Assert(returnstream != null,
		    "The connection was lost unexpectedly during method call but 'ColorModes.Rename' has a return value or out params!");

            Boolean		renamed = Ixvera.Proglibs.Ipc2.BoolMarshaller.Decode(returnstream.Reader, mConnectionHandler);

            mConnectionHandler.Free(returnstream);

            GC.KeepAlive(this);
            return renamed;
        }
    }
}
