/*
 * Stands in for a client's listener on the server, where the listener marshaller creates it from a
 * stub id. Each callback writes a 9-byte header (stub id, module id, method id) and then the group
 * list, sends it, and frees the empty reply. References handed out by the connection handler are
 * counted locally and returned in one REMOVE_REF message. ReleaseReferences sends that message at
 * most once, whether it is called directly or from the finalizer.
 */
using System;
using System.Collections.Generic;
using Ixvera.Proglibs.Dus;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori {
internal class ColorMappingsListenerProxy
    : IColorMappingsListener, IProxy
{
    /// <summary>
    /// Starts at 1 for the reference that created the proxy, and each reuse adds one. The whole
    /// total is sent as the amount to subtract, so three decodes of the same id send 3.
    /// </summary>
    private int mReferenceCount = 1;
    /// <summary>
    /// Set under the lock on this, so a second release (an explicit call plus the finalizer)
    /// returns early.
    /// </summary>
    private bool mDisposed = false;
    private ConnectionHandler mConnectionHandler;
    private readonly IInterfaceBrokers mBrokers;
    /// <summary>
    /// Looked up once by the name colori and written as the byte after the stub id in every
    /// outgoing message.
    /// </summary>
    private byte mModuleId;

    public int StubId { get; }

    internal ColorMappingsListenerProxy(int stubId, ConnectionHandler connectionHandler, IInterfaceBrokers brokers)
    {
        StubId = stubId;
        mConnectionHandler = connectionHandler;
        mBrokers = brokers;
        mModuleId = mConnectionHandler.GetModuleId("colori");
    }

    ~ColorMappingsListenerProxy()
    {
        // An exception escaping a finalizer ends the process, so any failure to schedule the
        // release is swallowed.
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
    /// Only the first call does anything; later calls return at the disposed check.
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


        // The remote release is skipped when disconnected, but the local proxy entry is still
        // removed above.
        if (mConnectionHandler.IsConnected)
        {
            // 13 bytes: stub id (4), module id (1), function id (4) and the reference count (4).
            ByteStream args = mConnectionHandler.Allocate(13);

            IntMarshaller.Encode(args.Writer, StubId, mConnectionHandler);
            ByteMarshaller.Encode(args.Writer, mModuleId, mConnectionHandler);
            IntMarshaller.Encode(args.Writer, (int)FunctionID.COLORMAPPINGSLISTENER__REMOVE_REF, mConnectionHandler);
            IntMarshaller.Encode(args.Writer, mReferenceCount, mConnectionHandler);

            ByteStream rep = mConnectionHandler.Send(args, true);
            mConnectionHandler.Free(rep);
        }
    }

    public void IncreaseReferenceCount()
    {
        lock (this)
        {
            mReferenceCount++;
        }
    }

    public void ColorMappingGroupsChanged(List<ColorMappingGroup> changedGroups)
    {
         // Header size is 4 for the stub id plus 1 for the module id, then 4 more for the method
         // id, giving 9 bytes before the list.
         int callSize = 4 + 1;

         int methodId = (int)FunctionID.COLORMAPPINGSLISTENER_COLOR_MAPPING_GROUPS_CHANGED;
         callSize += sizeof(int);

        // Get Size of arguments
        {
            callSize += ColorMappingGroupListMarshaller.SizeOf(changedGroups);
        }

        ByteStream args = mConnectionHandler.Allocate(callSize);   // Allocate space for arguments
        IntMarshaller.Encode(args.Writer, StubId, mConnectionHandler);
        ByteMarshaller.Encode(args.Writer, mModuleId, mConnectionHandler);
        IntMarshaller.Encode(args.Writer, methodId, mConnectionHandler);

        // Encode Arguments
        {
            ColorMappingGroupListMarshaller.Encode(args.Writer, changedGroups, mConnectionHandler, mBrokers);
        }

        ByteStream rep = mConnectionHandler.Send(args, true);
        mConnectionHandler.Free(rep);
        // Keeps the proxy reachable until the reply is freed, so the finalizer cannot queue the
        // remote release while this call is still in flight.
        GC.KeepAlive(this);
    }

    /// <summary>
    /// Same message layout as ColorMappingGroupsChanged; only the method id differs.
    /// </summary>
    public void ColorMappingGroupsAdded(List<ColorMappingGroup> addedGroups)
    {
         int callSize = 4 + 1;

         int methodId = (int)FunctionID.COLORMAPPINGSLISTENER_COLOR_MAPPING_GROUPS_ADDED;
         callSize += sizeof(int);

        // Get Size of arguments
        {
            callSize += ColorMappingGroupListMarshaller.SizeOf(addedGroups);
        }

        ByteStream args = mConnectionHandler.Allocate(callSize);   // Allocate space for arguments
        IntMarshaller.Encode(args.Writer, StubId, mConnectionHandler);
        ByteMarshaller.Encode(args.Writer, mModuleId, mConnectionHandler);
        IntMarshaller.Encode(args.Writer, methodId, mConnectionHandler);

        // Encode Arguments
        {
            ColorMappingGroupListMarshaller.Encode(args.Writer, addedGroups, mConnectionHandler, mBrokers);
        }

        ByteStream rep = mConnectionHandler.Send(args, true);
        mConnectionHandler.Free(rep);
        GC.KeepAlive(this);
    }

    /// <summary>
    /// Same layout again, with the removed-groups method id.
    /// </summary>
    public void ColorMappingGroupsRemoved(List<ColorMappingGroup> removedGroups)
    {
         int callSize = 4 + 1;

         int methodId = (int)FunctionID.COLORMAPPINGSLISTENER_COLOR_MAPPING_GROUPS_REMOVED;
         callSize += sizeof(int);

        // Get Size of arguments
        {
            callSize += ColorMappingGroupListMarshaller.SizeOf(removedGroups);
        }

        ByteStream args = mConnectionHandler.Allocate(callSize);   // Allocate space for arguments
        IntMarshaller.Encode(args.Writer, StubId, mConnectionHandler);
        ByteMarshaller.Encode(args.Writer, mModuleId, mConnectionHandler);
        IntMarshaller.Encode(args.Writer, methodId, mConnectionHandler);

        // Encode Arguments
        {
            ColorMappingGroupListMarshaller.Encode(args.Writer, removedGroups, mConnectionHandler, mBrokers);
        }

        ByteStream rep = mConnectionHandler.Send(args, true);
        mConnectionHandler.Free(rep);
        GC.KeepAlive(this);
    }
}

} // namespace
