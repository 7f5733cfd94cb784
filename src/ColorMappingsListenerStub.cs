/*
 * Receives calls made through a listener proxy and runs them on the local listener instance. Each
 * request is read as module id, method id and then the method's arguments. The request buffer is
 * freed once the arguments are decoded and before the listener runs, and every handled method
 * answers with an empty reply. REMOVE_REF lowers the count by the amount the proxy accumulated.
 */
using System.Collections.Generic;
using Ixvera.Proglibs.Dus;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori {
internal class ColorMappingsListenerStub
    : IStub
{
    /// <summary>
    /// Starts at 1 for the reference the stub is created with. For example, after two increments it
    /// is 3, and a REMOVE_REF carrying 3 brings it to 0.
    /// </summary>
    private int mReferenceCount = 1;
    private readonly byte mModuleId;
    private readonly ConnectionHandler mConnection;
    private readonly IInterfaceBrokers mBrokers;

    internal ColorMappingsListenerStub(object key, int id, ConnectionHandler ch, IInterfaceBrokers brokers, IColorMappingsListener instance)
    {
        mModuleId = ch.GetModuleId("colori");
        Key = key;
        Id = id;
        mConnection = ch;
        mBrokers = brokers;
        Instance = instance;
    }

    internal IColorMappingsListener Instance { get; }

    // IStub member
    public int Id { get; }

    // IStub member
    public object Key { get; }

    // IStub member
    public bool LogCall(int methodId) { return true; }

    // IStub member
    public ByteStream Receive(ByteStream data, ConnectionHandler ch)
    {
        ByteStream returnStream = null;
        // Read only to move past it; the method id follows.
        ByteMarshaller.Decode(data.Reader, ch); // moduleId
        int methodValue = IntMarshaller.Decode(data.Reader, ch);
        FunctionID methodId = (FunctionID)methodValue;

        switch (methodId)
        {
            case FunctionID.COLORMAPPINGSLISTENER__REMOVE_REF:
            {
                int amount = IntMarshaller.Decode(data.Reader, ch);
                // The decrease goes through the connection handler, together with the interface
                // type, rather than calling DecreaseReferenceCount here.
                DecreaseReferenceCountLocked(amount);
                returnStream = ch.Allocate(0);
                ch.Free(data);
                break;
            }

            case FunctionID.COLORMAPPINGSLISTENER_COLOR_MAPPING_GROUPS_CHANGED:
            {
                List<ColorMappingGroup> methodId_argChangedGroups = ColorMappingGroupListMarshaller.Decode(data.Reader, ch, mBrokers);

                // Freed before the callback, so the request buffer is not held while the listener
                // runs; the decoded list no longer depends on it.
                ch.Free(data);

                Instance.ColorMappingGroupsChanged(methodId_argChangedGroups);

                // Nothing is returned, but an empty reply is still allocated so the caller's Send
                // receives an answer.
                int replySize = 0;
                returnStream = ch.Allocate(replySize);
                break;
            }

            case FunctionID.COLORMAPPINGSLISTENER_COLOR_MAPPING_GROUPS_ADDED:
            {
                List<ColorMappingGroup> methodId_argAddedGroups = ColorMappingGroupListMarshaller.Decode(data.Reader, ch, mBrokers);

                ch.Free(data);

                Instance.ColorMappingGroupsAdded(methodId_argAddedGroups);

                int replySize = 0;
                returnStream = ch.Allocate(replySize);
                break;
            }

            case FunctionID.COLORMAPPINGSLISTENER_COLOR_MAPPING_GROUPS_REMOVED:
            {
                List<ColorMappingGroup> methodId_argRemovedGroups = ColorMappingGroupListMarshaller.Decode(data.Reader, ch, mBrokers);

                ch.Free(data);

                Instance.ColorMappingGroupsRemoved(methodId_argRemovedGroups);

                int replySize = 0;
                returnStream = ch.Allocate(replySize);
                break;
            }


            default:
                // Any method id not listed above is treated as fatal rather than answered.
                Dus.Fatal("Unsupported method: " + methodValue);
                break;
        }

        return returnStream;
    }


    // IStub member
    public void IncreaseReferenceCount()
    {
        mReferenceCount++;
    }

    // IStub member
    public int DecreaseReferenceCount(int amount)
    {
        mReferenceCount -= amount;
        Dus.Assert(mReferenceCount >= 0, "Negative reference count");

        return mReferenceCount;
    }

    private void DecreaseReferenceCountLocked(int amount)
    {
        mConnection.DecreaseStubReferenceCount(this, amount, typeof(IColorMappingsListener));
    }
}

} // namespace
