/*
 * Dispatches incoming IColorMappings calls to the local implementation. Each request holds a
 * module id byte, a method id, and then the arguments in the order each case decodes them, so a
 * caller must write them in that same order. After decoding, the request buffer is freed and the
 * instance method runs. The reply is then sized by summing SizeOf of each returned part, and
 * exactly that much is allocated and encoded. Listener arguments are ids that the listener
 * marshaller turns into proxies for the client's stub, and REMOVE_REF lowers the stub's count by
 * the amount a proxy sent.
 */
using System;
using System.Collections.Generic;
using Ixvera.Proglibs.Dus;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori {
internal class ColorMappingsStub
    : IStub
{
    /// <summary>
    /// Starts at 1 for the reference the stub is created with. IncreaseReferenceCount adds one and
    /// a REMOVE_REF subtracts the amount sent, so 1 plus 2 increments minus 3 gives 0.
    /// </summary>
    private int mReferenceCount = 1;
    private readonly byte mModuleId;
    private readonly ConnectionHandler mConnection;
    private readonly IInterfaceBrokers mBrokers;

    internal ColorMappingsStub(object key, int id, ConnectionHandler ch, IInterfaceBrokers brokers, IColorMappings instance)
    {
        mModuleId = ch.GetModuleId("colori");
        Key = key;
        Id = id;
        mConnection = ch;
        mBrokers = brokers;
        Instance = instance;
    }

    /// <summary>
    /// The implementation that every handled method is forwarded to; the stub only decodes and
    /// encodes around it.
    /// </summary>
    internal IColorMappings Instance { get; }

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
        // The module id byte is skipped; only the method id chooses the case.
        ByteMarshaller.Decode(data.Reader, ch); // moduleId
        int methodValue = IntMarshaller.Decode(data.Reader, ch);
        FunctionID methodId = (FunctionID)methodValue;

        switch (methodId)
        {
            case FunctionID.COLORMAPPINGS__REMOVE_REF:
            {
                int amount = IntMarshaller.Decode(data.Reader, ch);
                // The count change goes through the connection handler, together with the
                // IColorMappings type, instead of DecreaseReferenceCount being called directly.
                DecreaseReferenceCountLocked(amount);
                returnStream = ch.Allocate(0);
                ch.Free(data);
                break;
            }

            case FunctionID.COLORMAPPINGS_SUBSCRIBE:
            {
                // Wire order for Subscribe is the instance name string first, then the listener's
                // stub id.
                string methodId_argInstanceName = StringMarshaller.Decode(data.Reader, ch);
                // Because this side is the server, the listener marshaller returns a proxy, so the
                // subscription calls back to the client.
                IColorMappingsListener methodId_argSubscriber = ColorMappingsListenerMarshaller.Decode(data.Reader, ch, mBrokers);

                // Freeing the request before calling Instance means the request buffer is not held
                // while the implementation runs; each case that calls Instance keeps this order.
                ch.Free(data);

                Instance.Subscribe(methodId_argInstanceName, methodId_argSubscriber);

                // Void methods still reply with a zero-length stream so the caller's Send gets an
                // answer.
                int replySize = 0;
                returnStream = ch.Allocate(replySize);
                break;
            }

            case FunctionID.COLORMAPPINGS_UNSUBSCRIBE:
            {
                // Unsubscribe carries only the listener id, which is resolved the same way as in
                // Subscribe.
                IColorMappingsListener methodId_argSubscriber = ColorMappingsListenerMarshaller.Decode(data.Reader, ch, mBrokers);

                ch.Free(data);

                Instance.Unsubscribe(methodId_argSubscriber);

                int replySize = 0;
                returnStream = ch.Allocate(replySize);
                break;
            }

            case FunctionID.COLORMAPPINGS_GET_PREDEFINED_SPOTCOLORS:
            {
                // There are no arguments, so the request is freed at once.
                ch.Free(data);

                List<ISpotcolor> methodId_return = Instance.GetPredefinedSpotcolors();

                int replySize = 0;
                // The reply size depends on the returned list, so the list is fetched before
                // allocation.
                replySize += SpotcolorListMarshaller.SizeOf(methodId_return);
                returnStream = ch.Allocate(replySize);
                // Encodes into the stream just allocated at exactly the summed size.
                SpotcolorListMarshaller.Encode(returnStream.Writer, methodId_return, ch, mBrokers);
                break;
            }

            case FunctionID.COLORMAPPINGS_GET_COLOR_MAPPING_GROUP_BY_NAME:
            {
                string methodId_argName = StringMarshaller.Decode(data.Reader, ch);

                ch.Free(data);

                // The out parameter travels back in the reply: the bool is written first, then the
                // group, and the group is sized and encoded whatever the bool says.
                ColorMappingGroup methodId_argGroup;
                bool methodId_return = Instance.GetColorMappingGroupByName(methodId_argName, out methodId_argGroup);

                int replySize = 0;
                replySize += BoolMarshaller.SizeOf(methodId_return);
                replySize += ColorMappingGroupMarshaller.SizeOf(methodId_argGroup);
                returnStream = ch.Allocate(replySize);
                BoolMarshaller.Encode(returnStream.Writer, methodId_return, ch);
                ColorMappingGroupMarshaller.Encode(returnStream.Writer, methodId_argGroup, ch, mBrokers);
                break;
            }

            case FunctionID.COLORMAPPINGS_ADD_COLOR_MAPPING_GROUP:
            {
                // Add takes the OEM name and then the job mode name; Update below puts the group
                // id ahead of the same two strings.
                string methodId_argOemName = StringMarshaller.Decode(data.Reader, ch);
                string methodId_argJobModeName = StringMarshaller.Decode(data.Reader, ch);

                ch.Free(data);

                ColorMappingGroupUpdateResult methodId_return = Instance.AddColorMappingGroup(methodId_argOemName, methodId_argJobModeName);

                int replySize = 0;
                replySize += ColorMappingGroupUpdateResultMarshaller.SizeOf(methodId_return);
                returnStream = ch.Allocate(replySize);
                ColorMappingGroupUpdateResultMarshaller.Encode(returnStream.Writer, methodId_return, ch, mBrokers);
                break;
            }

            case FunctionID.COLORMAPPINGS_UPDATE_COLOR_MAPPING_GROUP:
            {
                int methodId_argGroupId = IntMarshaller.Decode(data.Reader, ch);
                string methodId_argOemName = StringMarshaller.Decode(data.Reader, ch);
                string methodId_argJobModeName = StringMarshaller.Decode(data.Reader, ch);

                ch.Free(data);

                ColorMappingGroupUpdateResult methodId_return = Instance.UpdateColorMappingGroup(methodId_argGroupId, methodId_argOemName, methodId_argJobModeName);

                int replySize = 0;
                replySize += ColorMappingGroupUpdateResultMarshaller.SizeOf(methodId_return);
                returnStream = ch.Allocate(replySize);
                ColorMappingGroupUpdateResultMarshaller.Encode(returnStream.Writer, methodId_return, ch, mBrokers);
                break;
            }

            case FunctionID.COLORMAPPINGS_REMOVE_COLOR_MAPPING_GROUP:
            {
                int methodId_argGroupId = IntMarshaller.Decode(data.Reader, ch);

                ch.Free(data);

                // Removal answers with its own result type, ColorMappingGroupRemoveResult, not the
                // group update result used by Add and Update.
                ColorMappingGroupRemoveResult methodId_return = Instance.RemoveColorMappingGroup(methodId_argGroupId);

                int replySize = 0;
                replySize += ColorMappingGroupRemoveResultMarshaller.SizeOf(methodId_return);
                returnStream = ch.Allocate(replySize);
                ColorMappingGroupRemoveResultMarshaller.Encode(returnStream.Writer, methodId_return, ch, mBrokers);
                break;
            }

            case FunctionID.COLORMAPPINGS_ADD_COLOR_MAPPING_TO_GROUP:
            {
                int methodId_argGroupId = IntMarshaller.Decode(data.Reader, ch);
                // The group id comes before the mapping, and the mapping marshaller also receives
                // the brokers.
                ColorMapping methodId_argColorMapping = ColorMappingMarshaller.Decode(data.Reader, ch, mBrokers);

                ch.Free(data);

                // Shares ColorMappingUpdateResult with UpdateColorMapping below.
                ColorMappingUpdateResult methodId_return = Instance.AddColorMappingToGroup(methodId_argGroupId, methodId_argColorMapping);

                int replySize = 0;
                replySize += ColorMappingUpdateResultMarshaller.SizeOf(methodId_return);
                returnStream = ch.Allocate(replySize);
                ColorMappingUpdateResultMarshaller.Encode(returnStream.Writer, methodId_return, ch, mBrokers);
                break;
            }

            case FunctionID.COLORMAPPINGS_UPDATE_COLOR_MAPPING:
            {
                // Update carries only the mapping; unlike AddColorMappingToGroup, no group id is
                // sent.
                ColorMapping methodId_argColorMapping = ColorMappingMarshaller.Decode(data.Reader, ch, mBrokers);

                ch.Free(data);

                ColorMappingUpdateResult methodId_return = Instance.UpdateColorMapping(methodId_argColorMapping);

                int replySize = 0;
                replySize += ColorMappingUpdateResultMarshaller.SizeOf(methodId_return);
                returnStream = ch.Allocate(replySize);
                ColorMappingUpdateResultMarshaller.Encode(returnStream.Writer, methodId_return, ch, mBrokers);
                break;
            }

            case FunctionID.COLORMAPPINGS_REMOVE_COLOR_MAPPINGS:
            {
                // The ids arrive as one list, and the reply is a list of ColorMappingRemoveResult
                // sized as a whole before allocation.
                List<int> methodId_argMappingIds = ColorMappingIdListMarshaller.Decode(data.Reader, ch, mBrokers);

                ch.Free(data);

                List<ColorMappingRemoveResult> methodId_return = Instance.RemoveColorMappings(methodId_argMappingIds);

                int replySize = 0;
                replySize += ColorMappingRemoveResultListMarshaller.SizeOf(methodId_return);
                returnStream = ch.Allocate(replySize);
                ColorMappingRemoveResultListMarshaller.Encode(returnStream.Writer, methodId_return, ch, mBrokers);
                break;
            }

            case FunctionID.COLORMAPPINGS_MOVE_COLOR_MAPPING:
            {
                // Source mapping id comes first, then destination group id. Copy below uses the
                // same layout and result type and differs only in the instance method called.
                int methodId_argSourceMappingId = IntMarshaller.Decode(data.Reader, ch);
                int methodId_argDestGroupId = IntMarshaller.Decode(data.Reader, ch);

                ch.Free(data);

                ColorMappingCopyResult methodId_return = Instance.MoveColorMapping(methodId_argSourceMappingId, methodId_argDestGroupId);

                int replySize = 0;
                replySize += ColorMappingCopyResultMarshaller.SizeOf(methodId_return);
                returnStream = ch.Allocate(replySize);
                ColorMappingCopyResultMarshaller.Encode(returnStream.Writer, methodId_return, ch, mBrokers);
                break;
            }

            case FunctionID.COLORMAPPINGS_COPY_COLOR_MAPPING:
            {
                int methodId_argSourceMappingId = IntMarshaller.Decode(data.Reader, ch);
                int methodId_argDestGroupId = IntMarshaller.Decode(data.Reader, ch);

                ch.Free(data);

                ColorMappingCopyResult methodId_return = Instance.CopyColorMapping(methodId_argSourceMappingId, methodId_argDestGroupId);

                int replySize = 0;
                replySize += ColorMappingCopyResultMarshaller.SizeOf(methodId_return);
                returnStream = ch.Allocate(replySize);
                ColorMappingCopyResultMarshaller.Encode(returnStream.Writer, methodId_return, ch, mBrokers);
                break;
            }

            case FunctionID.COLORMAPPINGS_COPY_COLOR_MAPPINGS_TO_NEW_GROUP:
            {
                // Source group id comes first, then the two names in the same order as Add.
                int methodId_argSourceGroupId = IntMarshaller.Decode(data.Reader, ch);
                string methodId_argOemName = StringMarshaller.Decode(data.Reader, ch);
                string methodId_argJobModeName = StringMarshaller.Decode(data.Reader, ch);

                ch.Free(data);

                // Answers with the same group update result type as Add and Update.
                ColorMappingGroupUpdateResult methodId_return = Instance.CopyColorMappingsToNewGroup(methodId_argSourceGroupId, methodId_argOemName, methodId_argJobModeName);

                int replySize = 0;
                replySize += ColorMappingGroupUpdateResultMarshaller.SizeOf(methodId_return);
                returnStream = ch.Allocate(replySize);
                ColorMappingGroupUpdateResultMarshaller.Encode(returnStream.Writer, methodId_return, ch, mBrokers);
                break;
            }


            default:
                // Any method id not listed is fatal rather than answered with an error reply.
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
        // Fires when more references are released than were counted, for example a count of 2
        // given an amount of 3.
        Dus.Assert(mReferenceCount >= 0, "Negative reference count");

        return mReferenceCount;
    }

    private void DecreaseReferenceCountLocked(int amount)
    {
        mConnection.DecreaseStubReferenceCount(this, amount, typeof(IColorMappings));
    }
}

} // namespace
