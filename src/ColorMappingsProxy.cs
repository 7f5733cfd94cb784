/*
 * Forwards each IColorMappings call across an IPC connection to a remote stub and returns the
 * decoded reply. Every call writes a header of stub id, module id and function id, then its
 * arguments in parameter order. It sends this through the shared connection handler and, when the
 * call has a result, decodes the reply in the order the remote side writes it before freeing the
 * reply buffer. The proxy counts the references handed out through it. ReleaseReferences, called
 * directly or from the finalizer, removes the proxy from the handler and sends that count once so
 * the remote side can drop them. GC.KeepAlive after each call keeps the finalizer from releasing
 * the remote object while a call is still in flight.
 */
using System;
using System.Collections.Generic;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// Implements both the public IColorMappings interface and the IPC proxy contract through which
    /// the connection handler tracks it by StubId and raises its reference count.
    /// </summary>
    internal class ColorMappingsProxy : IColorMappings, Ixvera.Proglibs.Ipc2.IProxy
    {
        /// <summary>
        /// Set once, under the lock on this, by ReleaseReferences; after that, further release
        /// calls and the finalizer do nothing.
        /// </summary>
        private bool mDisposed;
        private Ixvera.Proglibs.Ipc2.ConnectionHandler mConnectionHandler;
        private readonly IInterfaceBrokers mBrokers;
        private readonly byte mModuleId;
        /// <summary>
        /// Identifies the remote object; it is written first in every request and is the key used
        /// when the proxy is removed from the handler.
        /// </summary>
        public int StubId { get; }

        /// <summary>
        /// Starts at 1 for the reference this proxy was created for, and each
        /// IncreaseReferenceCount adds one. The total goes into the release message, so a proxy
        /// handed out three times releases three remote references with one message.
        /// </summary>
        private int mReferenceCount = 1;


        /// <summary>
        /// Only stores the shared handler and brokers that every call passes to its marshallers; no
        /// request is sent here.
        /// </summary>
        internal ColorMappingsProxy(int stubId, Ixvera.Proglibs.Ipc2.ConnectionHandler connectionHandler, IInterfaceBrokers brokers)
        {
            StubId = stubId;
            mConnectionHandler = connectionHandler;
            mBrokers = brokers;

            // Looked up once by module name and written after the stub id in every request, so no
            // call repeats the lookup.
            mModuleId = mConnectionHandler.GetModuleId("colori");
        }

        // Finalizers should not throw exceptions -> we wrap it just for the case
        ~ColorMappingsProxy()
        {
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
                // Nothing to do
            }
        }

        /// <summary>
        /// Only the first caller gets past the flag check, whether it is user code or the
        /// finalizer's pool task. That caller removes the proxy from the handler and, while
        /// connected, sends one REMOVE_REF message with the accumulated count.
        /// </summary>
        public void ReleaseReferences()
        {
            lock (this)
            {
                // Checking and setting the flag in one locked block keeps two concurrent callers
                // from both sending REMOVE_REF.
                if (mDisposed) return;
                mDisposed = true;
            }
            // Runs whether or not the message was sent, so the handler never keeps a stale entry
            // for this stub id.
            // Before the count is read: the handler raises a reused proxy's count under its own lock,
            // which RemoveProxy takes, so no reference joins the count after it is sent.
            mConnectionHandler.RemoveProxy(StubId);
            // When the connection is already gone there is no remote side to notify, but the proxy
            // is still removed from the handler above.
            if (mConnectionHandler.IsConnected)
            {
                // 13 bytes: the 9-byte header used by every call plus four for the reference
                // count.
                var byteStreamSend = mConnectionHandler.Allocate(13);
                Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStreamSend.Writer, StubId, mConnectionHandler);
                Ixvera.Proglibs.Ipc2.ByteMarshaller.Encode(byteStreamSend.Writer, mModuleId, mConnectionHandler);
                Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStreamSend.Writer, (int)FunctionID.COLORMAPPINGS__REMOVE_REF, mConnectionHandler);
                // The full count, not 1, so one message releases every reference taken through
                // IncreaseReferenceCount.
                Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStreamSend.Writer, mReferenceCount, mConnectionHandler);
                var byteStreamReceive = mConnectionHandler.Send(byteStreamSend, true);
                // The reply carries nothing to decode; it is only freed.
                mConnectionHandler.Free(byteStreamReceive);
            }
        }

        /// <summary>
        /// Takes the same lock as the flag check in ReleaseReferences.
        /// </summary>
        public void IncreaseReferenceCount()
        {
            lock (this)
            {
                mReferenceCount++;
            }
        }


        /// <summary>
        /// Has no result, so unlike the calls below it does not assert that a reply came back
        /// before freeing it.
        /// </summary>
        public void Subscribe(string client, IColorMappingsListener listener)
        {
            // Nine bytes for the header: stub id and function id at four bytes each, plus one for
            // the module id. Each argument then adds its marshaller's SizeOf, so the buffer is
            // sized before any byte is written.
            var estimatedBufferSize = 9;

            estimatedBufferSize += Ixvera.Proglibs.Ipc2.StringMarshaller.SizeOf(client);
            estimatedBufferSize += ColorMappingsListenerMarshaller.SizeOf(listener);

            var byteStreamSend = mConnectionHandler.Allocate(estimatedBufferSize);
            Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStreamSend.Writer, StubId, mConnectionHandler);
            Ixvera.Proglibs.Ipc2.ByteMarshaller.Encode(byteStreamSend.Writer, mModuleId, mConnectionHandler);
            Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStreamSend.Writer, (int)FunctionID.COLORMAPPINGS_SUBSCRIBE, mConnectionHandler);

            Ixvera.Proglibs.Ipc2.StringMarshaller.Encode(byteStreamSend.Writer, client, mConnectionHandler);
            // The listener is encoded with the brokers as well as the handler, unlike plain
            // strings and ints, which need only the handler.
            ColorMappingsListenerMarshaller.Encode(byteStreamSend.Writer, listener, mConnectionHandler, mBrokers);

            var byteStreamReceive = mConnectionHandler.Send(byteStreamSend, true);
            mConnectionHandler.Free(byteStreamReceive);

            // Keeps the listener reachable until the reply is back, so it cannot be collected
            // while the request that carries it is still being handled.
            GC.KeepAlive(listener);
            // Keeps the proxy alive past Send, so its finalizer cannot queue ReleaseReferences
            // while the remote side is still serving this call.
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Same request shape as Subscribe, but without the client string: header, then the encoded
        /// listener.
        /// </summary>
        public void Unsubscribe(IColorMappingsListener listener)
        {
            var estimatedBufferSize = 9;

            estimatedBufferSize += ColorMappingsListenerMarshaller.SizeOf(listener);

            var byteStreamSend = mConnectionHandler.Allocate(estimatedBufferSize);
            Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStreamSend.Writer, StubId, mConnectionHandler);
            Ixvera.Proglibs.Ipc2.ByteMarshaller.Encode(byteStreamSend.Writer, mModuleId, mConnectionHandler);
            Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStreamSend.Writer, (int)FunctionID.COLORMAPPINGS_UNSUBSCRIBE, mConnectionHandler);

            ColorMappingsListenerMarshaller.Encode(byteStreamSend.Writer, listener, mConnectionHandler, mBrokers);

            var byteStreamReceive = mConnectionHandler.Send(byteStreamSend, true);
            mConnectionHandler.Free(byteStreamReceive);

            GC.KeepAlive(listener);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Sends only the 9-byte header, as the call takes no arguments.
        /// </summary>
        public List<ISpotcolor> GetPredefinedSpotcolors()
        {
            var estimatedBufferSize = 9;

            var byteStreamSend = mConnectionHandler.Allocate(estimatedBufferSize);
            Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStreamSend.Writer, StubId, mConnectionHandler);
            Ixvera.Proglibs.Ipc2.ByteMarshaller.Encode(byteStreamSend.Writer, mModuleId, mConnectionHandler);
            Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStreamSend.Writer, (int)FunctionID.COLORMAPPINGS_GET_PREDEFINED_SPOTCOLORS, mConnectionHandler);

            var byteStreamReceive = mConnectionHandler.Send(byteStreamSend, true);
            // A null reply means the connection was lost; every call with a result or out
            // parameter asserts this before decoding.
            Ixvera.Proglibs.Dus.Dus.Assert(byteStreamReceive != null, "The connection was lost unexpectedly during method call but 'ColorMappings.GetPredefinedSpotcolors' has a return value or out params!");

            // The result is decoded from the reply's reader before Free releases the reply, so
            // decoding must finish first.
            var retVal = SpotcolorListMarshaller.Decode(byteStreamReceive.Reader, mConnectionHandler, mBrokers);
            mConnectionHandler.Free(byteStreamReceive);
            GC.KeepAlive(this);
            return retVal;
        }

        /// <summary>
        /// The request carries the name after the header. The reply holds the bool result followed
        /// by the group, and both are decoded in that order. group is assigned whatever the reply
        /// holds, whichever way the bool comes back.
        /// </summary>
        public bool GetColorMappingGroupByName(string name, out ColorMappingGroup group)
        {
            var estimatedBufferSize = 9;

            estimatedBufferSize += Ixvera.Proglibs.Ipc2.StringMarshaller.SizeOf(name);

            var byteStreamSend = mConnectionHandler.Allocate(estimatedBufferSize);
            Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStreamSend.Writer, StubId, mConnectionHandler);
            Ixvera.Proglibs.Ipc2.ByteMarshaller.Encode(byteStreamSend.Writer, mModuleId, mConnectionHandler);
            Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStreamSend.Writer, (int)FunctionID.COLORMAPPINGS_GET_COLOR_MAPPING_GROUP_BY_NAME, mConnectionHandler);

            Ixvera.Proglibs.Ipc2.StringMarshaller.Encode(byteStreamSend.Writer, name, mConnectionHandler);

            var byteStreamReceive = mConnectionHandler.Send(byteStreamSend, true);
            Ixvera.Proglibs.Dus.Dus.Assert(byteStreamReceive != null, "The connection was lost unexpectedly during method call but 'ColorMappings.GetColorMappingGroupByName' has a return value or out params!");

            // The bool must be read first; reading the group first would take its bytes from the
            // wrong place in the reply.
            var retVal = Ixvera.Proglibs.Ipc2.BoolMarshaller.Decode(byteStreamReceive.Reader, mConnectionHandler);
            group = ColorMappingGroupMarshaller.Decode(byteStreamReceive.Reader, mConnectionHandler, mBrokers);
            mConnectionHandler.Free(byteStreamReceive);
            GC.KeepAlive(this);
            return retVal;
        }

        /// <summary>
        /// The request carries name and then description after the header; the reply decodes to one
        /// group update result.
        /// </summary>
        public ColorMappingGroupUpdateResult AddColorMappingGroup(string name, string description)
        {
            var estimatedBufferSize = 9;

            estimatedBufferSize += Ixvera.Proglibs.Ipc2.StringMarshaller.SizeOf(name);
            estimatedBufferSize += Ixvera.Proglibs.Ipc2.StringMarshaller.SizeOf(description);

            var byteStreamSend = mConnectionHandler.Allocate(estimatedBufferSize);
            Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStreamSend.Writer, StubId, mConnectionHandler);
            Ixvera.Proglibs.Ipc2.ByteMarshaller.Encode(byteStreamSend.Writer, mModuleId, mConnectionHandler);
            Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStreamSend.Writer, (int)FunctionID.COLORMAPPINGS_ADD_COLOR_MAPPING_GROUP, mConnectionHandler);

            Ixvera.Proglibs.Ipc2.StringMarshaller.Encode(byteStreamSend.Writer, name, mConnectionHandler);
            Ixvera.Proglibs.Ipc2.StringMarshaller.Encode(byteStreamSend.Writer, description, mConnectionHandler);

            var byteStreamReceive = mConnectionHandler.Send(byteStreamSend, true);
            Ixvera.Proglibs.Dus.Dus.Assert(byteStreamReceive != null, "The connection was lost unexpectedly during method call but 'ColorMappings.AddColorMappingGroup' has a return value or out params!");

            var retVal = ColorMappingGroupUpdateResultMarshaller.Decode(byteStreamReceive.Reader, mConnectionHandler, mBrokers);
            mConnectionHandler.Free(byteStreamReceive);
            GC.KeepAlive(this);
            return retVal;
        }

        /// <summary>
        /// Arguments go on the wire in parameter order: group id, name, description. Size is 9 plus
        /// the SizeOf of each of the three.
        /// </summary>
        public ColorMappingGroupUpdateResult UpdateColorMappingGroup(int groupId, string name, string description)
        {
            var estimatedBufferSize = 9;

            estimatedBufferSize += Ixvera.Proglibs.Ipc2.IntMarshaller.SizeOf(groupId);
            estimatedBufferSize += Ixvera.Proglibs.Ipc2.StringMarshaller.SizeOf(name);
            estimatedBufferSize += Ixvera.Proglibs.Ipc2.StringMarshaller.SizeOf(description);

            var byteStreamSend = mConnectionHandler.Allocate(estimatedBufferSize);
            Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStreamSend.Writer, StubId, mConnectionHandler);
            Ixvera.Proglibs.Ipc2.ByteMarshaller.Encode(byteStreamSend.Writer, mModuleId, mConnectionHandler);
            Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStreamSend.Writer, (int)FunctionID.COLORMAPPINGS_UPDATE_COLOR_MAPPING_GROUP, mConnectionHandler);

            Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStreamSend.Writer, groupId, mConnectionHandler);
            Ixvera.Proglibs.Ipc2.StringMarshaller.Encode(byteStreamSend.Writer, name, mConnectionHandler);
            Ixvera.Proglibs.Ipc2.StringMarshaller.Encode(byteStreamSend.Writer, description, mConnectionHandler);

            var byteStreamReceive = mConnectionHandler.Send(byteStreamSend, true);
            Ixvera.Proglibs.Dus.Dus.Assert(byteStreamReceive != null, "The connection was lost unexpectedly during method call but 'ColorMappings.UpdateColorMappingGroup' has a return value or out params!");

            var retVal = ColorMappingGroupUpdateResultMarshaller.Decode(byteStreamReceive.Reader, mConnectionHandler, mBrokers);
            mConnectionHandler.Free(byteStreamReceive);
            GC.KeepAlive(this);
            return retVal;
        }

        /// <summary>
        /// Sends one int argument, so the request is 9 bytes plus IntMarshaller.SizeOf(groupId).
        /// </summary>
        public ColorMappingGroupRemoveResult RemoveColorMappingGroup(int groupId)
        {
            var estimatedBufferSize = 9;

            estimatedBufferSize += Ixvera.Proglibs.Ipc2.IntMarshaller.SizeOf(groupId);

            var byteStreamSend = mConnectionHandler.Allocate(estimatedBufferSize);
            Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStreamSend.Writer, StubId, mConnectionHandler);
            Ixvera.Proglibs.Ipc2.ByteMarshaller.Encode(byteStreamSend.Writer, mModuleId, mConnectionHandler);
            Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStreamSend.Writer, (int)FunctionID.COLORMAPPINGS_REMOVE_COLOR_MAPPING_GROUP, mConnectionHandler);

            Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStreamSend.Writer, groupId, mConnectionHandler);

            var byteStreamReceive = mConnectionHandler.Send(byteStreamSend, true);
            Ixvera.Proglibs.Dus.Dus.Assert(byteStreamReceive != null, "The connection was lost unexpectedly during method call but 'ColorMappings.RemoveColorMappingGroup' has a return value or out params!");

            var retVal = ColorMappingGroupRemoveResultMarshaller.Decode(byteStreamReceive.Reader, mConnectionHandler, mBrokers);
            mConnectionHandler.Free(byteStreamReceive);
            GC.KeepAlive(this);
            return retVal;
        }

        /// <summary>
        /// The group id is written before the mapping; the mapping's size and encoding come from
        /// ColorMappingMarshaller with the brokers.
        /// </summary>
        public ColorMappingUpdateResult AddColorMappingToGroup(int groupId, ColorMapping colorMapping)
        {
            var estimatedBufferSize = 9;

            estimatedBufferSize += Ixvera.Proglibs.Ipc2.IntMarshaller.SizeOf(groupId);
            estimatedBufferSize += ColorMappingMarshaller.SizeOf(colorMapping);

            var byteStreamSend = mConnectionHandler.Allocate(estimatedBufferSize);
            Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStreamSend.Writer, StubId, mConnectionHandler);
            Ixvera.Proglibs.Ipc2.ByteMarshaller.Encode(byteStreamSend.Writer, mModuleId, mConnectionHandler);
            Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStreamSend.Writer, (int)FunctionID.COLORMAPPINGS_ADD_COLOR_MAPPING_TO_GROUP, mConnectionHandler);

            Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStreamSend.Writer, groupId, mConnectionHandler);
            ColorMappingMarshaller.Encode(byteStreamSend.Writer, colorMapping, mConnectionHandler, mBrokers);

            var byteStreamReceive = mConnectionHandler.Send(byteStreamSend, true);
            Ixvera.Proglibs.Dus.Dus.Assert(byteStreamReceive != null, "The connection was lost unexpectedly during method call but 'ColorMappings.AddColorMappingToGroup' has a return value or out params!");

            var retVal = ColorMappingUpdateResultMarshaller.Decode(byteStreamReceive.Reader, mConnectionHandler, mBrokers);
            mConnectionHandler.Free(byteStreamReceive);
            GC.KeepAlive(this);
            return retVal;
        }

        /// <summary>
        /// Sends only the mapping, with no group id, unlike AddColorMappingToGroup.
        /// </summary>
        public ColorMappingUpdateResult UpdateColorMapping(ColorMapping colorMapping)
        {
            var estimatedBufferSize = 9;

            estimatedBufferSize += ColorMappingMarshaller.SizeOf(colorMapping);

            var byteStreamSend = mConnectionHandler.Allocate(estimatedBufferSize);
            Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStreamSend.Writer, StubId, mConnectionHandler);
            Ixvera.Proglibs.Ipc2.ByteMarshaller.Encode(byteStreamSend.Writer, mModuleId, mConnectionHandler);
            Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStreamSend.Writer, (int)FunctionID.COLORMAPPINGS_UPDATE_COLOR_MAPPING, mConnectionHandler);

            ColorMappingMarshaller.Encode(byteStreamSend.Writer, colorMapping, mConnectionHandler, mBrokers);

            var byteStreamReceive = mConnectionHandler.Send(byteStreamSend, true);
            Ixvera.Proglibs.Dus.Dus.Assert(byteStreamReceive != null, "The connection was lost unexpectedly during method call but 'ColorMappings.UpdateColorMapping' has a return value or out params!");

            var retVal = ColorMappingUpdateResultMarshaller.Decode(byteStreamReceive.Reader, mConnectionHandler, mBrokers);
            mConnectionHandler.Free(byteStreamReceive);
            GC.KeepAlive(this);
            return retVal;
        }

        /// <summary>
        /// Removes a batch in one round trip: the id list is sized and encoded as a whole, and the
        /// reply is decoded into a list of results.
        /// </summary>
        public List<ColorMappingRemoveResult> RemoveColorMappings(List<int> colorMappingIds)
        {
            var estimatedBufferSize = 9;

            estimatedBufferSize += ColorMappingIdListMarshaller.SizeOf(colorMappingIds);

            var byteStreamSend = mConnectionHandler.Allocate(estimatedBufferSize);
            Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStreamSend.Writer, StubId, mConnectionHandler);
            Ixvera.Proglibs.Ipc2.ByteMarshaller.Encode(byteStreamSend.Writer, mModuleId, mConnectionHandler);
            Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStreamSend.Writer, (int)FunctionID.COLORMAPPINGS_REMOVE_COLOR_MAPPINGS, mConnectionHandler);

            ColorMappingIdListMarshaller.Encode(byteStreamSend.Writer, colorMappingIds, mConnectionHandler, mBrokers);

            var byteStreamReceive = mConnectionHandler.Send(byteStreamSend, true);
            Ixvera.Proglibs.Dus.Dus.Assert(byteStreamReceive != null, "The connection was lost unexpectedly during method call but 'ColorMappings.RemoveColorMappings' has a return value or out params!");

            var retVal = ColorMappingRemoveResultListMarshaller.Decode(byteStreamReceive.Reader, mConnectionHandler, mBrokers);
            mConnectionHandler.Free(byteStreamReceive);
            GC.KeepAlive(this);
            return retVal;
        }

        /// <summary>
        /// Moving and copying share the result type and the request layout of two ints, mapping id
        /// then target group id; only the function id tells them apart.
        /// </summary>
        public ColorMappingCopyResult MoveColorMapping(int colorMappingId, int targetColorMappingGroupId)
        {
            var estimatedBufferSize = 9;

            estimatedBufferSize += Ixvera.Proglibs.Ipc2.IntMarshaller.SizeOf(colorMappingId);
            estimatedBufferSize += Ixvera.Proglibs.Ipc2.IntMarshaller.SizeOf(targetColorMappingGroupId);

            var byteStreamSend = mConnectionHandler.Allocate(estimatedBufferSize);
            Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStreamSend.Writer, StubId, mConnectionHandler);
            Ixvera.Proglibs.Ipc2.ByteMarshaller.Encode(byteStreamSend.Writer, mModuleId, mConnectionHandler);
            Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStreamSend.Writer, (int)FunctionID.COLORMAPPINGS_MOVE_COLOR_MAPPING, mConnectionHandler);

            Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStreamSend.Writer, colorMappingId, mConnectionHandler);
            Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStreamSend.Writer, targetColorMappingGroupId, mConnectionHandler);

            var byteStreamReceive = mConnectionHandler.Send(byteStreamSend, true);
            Ixvera.Proglibs.Dus.Dus.Assert(byteStreamReceive != null, "The connection was lost unexpectedly during method call but 'ColorMappings.MoveColorMapping' has a return value or out params!");

            var retVal = ColorMappingCopyResultMarshaller.Decode(byteStreamReceive.Reader, mConnectionHandler, mBrokers);
            mConnectionHandler.Free(byteStreamReceive);
            GC.KeepAlive(this);
            return retVal;
        }

        /// <summary>
        /// Same layout as MoveColorMapping under a different function id.
        /// </summary>
        public ColorMappingCopyResult CopyColorMapping(int colorMappingId, int targetColorMappingGroup)
        {
            var estimatedBufferSize = 9;

            estimatedBufferSize += Ixvera.Proglibs.Ipc2.IntMarshaller.SizeOf(colorMappingId);
            estimatedBufferSize += Ixvera.Proglibs.Ipc2.IntMarshaller.SizeOf(targetColorMappingGroup);

            var byteStreamSend = mConnectionHandler.Allocate(estimatedBufferSize);
            Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStreamSend.Writer, StubId, mConnectionHandler);
            Ixvera.Proglibs.Ipc2.ByteMarshaller.Encode(byteStreamSend.Writer, mModuleId, mConnectionHandler);
            Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStreamSend.Writer, (int)FunctionID.COLORMAPPINGS_COPY_COLOR_MAPPING, mConnectionHandler);

            Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStreamSend.Writer, colorMappingId, mConnectionHandler);
            Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStreamSend.Writer, targetColorMappingGroup, mConnectionHandler);

            var byteStreamReceive = mConnectionHandler.Send(byteStreamSend, true);
            Ixvera.Proglibs.Dus.Dus.Assert(byteStreamReceive != null, "The connection was lost unexpectedly during method call but 'ColorMappings.CopyColorMapping' has a return value or out params!");

            var retVal = ColorMappingCopyResultMarshaller.Decode(byteStreamReceive.Reader, mConnectionHandler, mBrokers);
            mConnectionHandler.Free(byteStreamReceive);
            GC.KeepAlive(this);
            return retVal;
        }

        /// <summary>
        /// Source group id comes first, then the new group's name and description. The reply
        /// decodes to the same result type as AddColorMappingGroup.
        /// </summary>
        public ColorMappingGroupUpdateResult CopyColorMappingsToNewGroup(int sourceColorMappingGroupId, string newGroupName, string newGroupDescription)
        {
            var estimatedBufferSize = 9;

            estimatedBufferSize += Ixvera.Proglibs.Ipc2.IntMarshaller.SizeOf(sourceColorMappingGroupId);
            estimatedBufferSize += Ixvera.Proglibs.Ipc2.StringMarshaller.SizeOf(newGroupName);
            estimatedBufferSize += Ixvera.Proglibs.Ipc2.StringMarshaller.SizeOf(newGroupDescription);

            var byteStreamSend = mConnectionHandler.Allocate(estimatedBufferSize);
            Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStreamSend.Writer, StubId, mConnectionHandler);
            Ixvera.Proglibs.Ipc2.ByteMarshaller.Encode(byteStreamSend.Writer, mModuleId, mConnectionHandler);
            Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStreamSend.Writer, (int)FunctionID.COLORMAPPINGS_COPY_COLOR_MAPPINGS_TO_NEW_GROUP, mConnectionHandler);

            Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStreamSend.Writer, sourceColorMappingGroupId, mConnectionHandler);
            Ixvera.Proglibs.Ipc2.StringMarshaller.Encode(byteStreamSend.Writer, newGroupName, mConnectionHandler);
            Ixvera.Proglibs.Ipc2.StringMarshaller.Encode(byteStreamSend.Writer, newGroupDescription, mConnectionHandler);

            var byteStreamReceive = mConnectionHandler.Send(byteStreamSend, true);
            Ixvera.Proglibs.Dus.Dus.Assert(byteStreamReceive != null, "The connection was lost unexpectedly during method call but 'ColorMappings.CopyColorMappingsToNewGroup' has a return value or out params!");

            var retVal = ColorMappingGroupUpdateResultMarshaller.Decode(byteStreamReceive.Reader, mConnectionHandler, mBrokers);
            mConnectionHandler.Free(byteStreamReceive);
            GC.KeepAlive(this);
            return retVal;
        }

    }

}
