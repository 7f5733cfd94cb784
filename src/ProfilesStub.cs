/*
 * Serves the requests that a proxy in the peer sends for one IProfiles instance. Receive reads the
 * module byte and the FunctionID, then decodes that method's arguments in the order the proxy
 * wrote them and frees the request. It then calls Instance, sizes and allocates the reply, and
 * writes the results in the order the proxy reads them. A remove-ref request instead lowers
 * mReferenceCount through the connection handler.
 */
using System;
using System.Collections.Generic;
using Ixvera.Proglibs.Dus;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    class ProfilesStub : IStub
    {
        readonly byte mModuleId;
        readonly ConnectionHandler mConnection;
        readonly IInterfaceBrokers mBrokers;
        /// <summary>
        /// Starts at 1 for the reference handed out when the stub is made; the Increase and
        /// Decrease methods change it only while the caller holds the lock.
        /// </summary>
        int mReferenceCount = 1;
        internal ProfilesStub(object key, int id, ConnectionHandler ch, IInterfaceBrokers brokers, IProfiles instance)
        {
            mModuleId = ch.GetModuleId("colori");
            Key = key;
            Id = id;
            mConnection = ch;
            mBrokers = brokers;
            Instance = instance;
        }

        internal IProfiles Instance { get; }
        public int Id { get; }
        public object Key { get; }

        /// <summary>
        /// Reports logging as on for every method id.
        /// </summary>
        public bool LogCall(int methodId)
        {
            return true; // Logging is on.
        }

        /// <summary>
        /// Reading starts at the module byte, so the stub id the proxy writes ahead of it has been
        /// consumed before data reaches this method.
        /// </summary>
        public ByteStream Receive(ByteStream data, ConnectionHandler ch)
        {
            ByteStream returnStream = null;
            byte moduleId = ByteMarshaller.Decode(data.Reader, ch);
            int intMethodId = IntMarshaller.Decode(data.Reader, ch);
            FunctionID methodId = (FunctionID)intMethodId;
            switch (methodId)
            {
                case FunctionID.PROFILES__REMOVE_REF:
                    // The amount is the proxy's whole reference count. For example, it is 3 if two
                    // more references were added after the first.
                    int amount = IntMarshaller.Decode(data.Reader, ch);
                    DecreaseReferenceCountLocked(amount);
                    // The proxy waits on a reply even though it reads nothing from it, so an empty
                    // stream is returned.
                    returnStream = ch.Allocate(0);
                    ch.Free(data);
                    break;

                case FunctionID.PROFILES_GET_NAMES:
                    // The request stream is freed only once every argument has been decoded and
                    // before Instance runs; freeing it earlier would drop unread bytes.
                    ch.Free(data);
                    List<string> return_GetNames = Instance.GetNames();
                    int return_size_GetNames = 0;
                    // The reply size is summed before Allocate so the buffer matches exactly what
                    // Encode writes.
                    return_size_GetNames += NameListMarshaller.SizeOf(return_GetNames);
                    returnStream = ch.Allocate(return_size_GetNames);
                    NameListMarshaller.Encode(returnStream.Writer, return_GetNames, ch, mBrokers);
                    break;

                case FunctionID.PROFILES_FIND:
                    string filter = StringMarshaller.Decode(data.Reader, ch);
                    ch.Free(data);
                    List<string> return_Find = Instance.Find(filter);
                    int return_size_Find = 0;
                    return_size_Find += NameListMarshaller.SizeOf(return_Find);
                    returnStream = ch.Allocate(return_size_Find);
                    NameListMarshaller.Encode(returnStream.Writer, return_Find, ch, mBrokers);
                    break;

                case FunctionID.PROFILES_CONTAINS:
                    string name_Contains = StringMarshaller.Decode(data.Reader, ch);
                    ch.Free(data);
                    bool return_Contains = Instance.Contains(name_Contains);
                    int return_size_Contains = 0;
                    return_size_Contains += BoolMarshaller.SizeOf(return_Contains);
                    returnStream = ch.Allocate(return_size_Contains);
                    BoolMarshaller.Encode(returnStream.Writer, return_Contains, ch);
                    break;

                case FunctionID.PROFILES_GET:
                    string name_Get = StringMarshaller.Decode(data.Reader, ch);
                    ch.Free(data);
                    bool return_Get = Instance.Get(name_Get, out IProfile profile_Get);
                    int return_size_Get = 0;
                    return_size_Get += BoolMarshaller.SizeOf(return_Get);
                    // The profile is sized and encoded even when return_Get is false, because the
                    // proxy decodes it unconditionally after the bool.
                    return_size_Get += ProfileMarshaller.SizeOf(profile_Get);
                    returnStream = ch.Allocate(return_size_Get);
                    BoolMarshaller.Encode(returnStream.Writer, return_Get, ch);
                    ProfileMarshaller.Encode(returnStream.Writer, profile_Get, ch, mBrokers);
                    break;

                case FunctionID.PROFILES_GET_COPY:
                    string name_GetCopy = StringMarshaller.Decode(data.Reader, ch);
                    ch.Free(data);
                    // Same layout as Get: bool result, then the out profile.
                    bool return_GetCopy = Instance.GetCopy(name_GetCopy, out IProfile profile_GetCopy);
                    int return_size_GetCopy = 0;
                    return_size_GetCopy += BoolMarshaller.SizeOf(return_GetCopy);
                    return_size_GetCopy += ProfileMarshaller.SizeOf(profile_GetCopy);
                    returnStream = ch.Allocate(return_size_GetCopy);
                    BoolMarshaller.Encode(returnStream.Writer, return_GetCopy, ch);
                    ProfileMarshaller.Encode(returnStream.Writer, profile_GetCopy, ch, mBrokers);
                    break;

                case FunctionID.PROFILES_PARSE:
                    // The three strings are read in the proxy's order: name, locale, path.
                    string name_Parse = StringMarshaller.Decode(data.Reader, ch);
                    string locale_Parse = StringMarshaller.Decode(data.Reader, ch);
                    string path_Parse = StringMarshaller.Decode(data.Reader, ch);
                    ch.Free(data);
                    bool return_Parse = Instance.Parse(name_Parse, locale_Parse, path_Parse, out IProfile profile_Parse);
                    int return_size_Parse = 0;
                    return_size_Parse += BoolMarshaller.SizeOf(return_Parse);
                    return_size_Parse += ProfileMarshaller.SizeOf(profile_Parse);
                    returnStream = ch.Allocate(return_size_Parse);
                    BoolMarshaller.Encode(returnStream.Writer, return_Parse, ch);
                    ProfileMarshaller.Encode(returnStream.Writer, profile_Parse, ch, mBrokers);
                    break;

                case FunctionID.PROFILES_ADD:
                    // The argument is decoded through ProfileMarshaller with mBrokers, mirroring
                    // the proxy's encode.
                    IProfile profile_Add = ProfileMarshaller.Decode(data.Reader, ch, mBrokers);
                    ch.Free(data);
                    bool return_Add = Instance.Add(profile_Add);
                    int return_size_Add = 0;
                    return_size_Add += BoolMarshaller.SizeOf(return_Add);
                    returnStream = ch.Allocate(return_size_Add);
                    BoolMarshaller.Encode(returnStream.Writer, return_Add, ch);
                    break;

                case FunctionID.PROFILES_REMOVE:
                    string name_Remove = StringMarshaller.Decode(data.Reader, ch);
                    ch.Free(data);
                    bool return_Remove = Instance.Remove(name_Remove);
                    int return_size_Remove = 0;
                    return_size_Remove += BoolMarshaller.SizeOf(return_Remove);
                    returnStream = ch.Allocate(return_size_Remove);
                    BoolMarshaller.Encode(returnStream.Writer, return_Remove, ch);
                    break;

                case FunctionID.PROFILES_UPDATE:
                    IProfile profile_Update = ProfileMarshaller.Decode(data.Reader, ch, mBrokers);
                    ch.Free(data);
                    bool return_Update = Instance.Update(profile_Update);
                    int return_size_Update = 0;
                    return_size_Update += BoolMarshaller.SizeOf(return_Update);
                    returnStream = ch.Allocate(return_size_Update);
                    BoolMarshaller.Encode(returnStream.Writer, return_Update, ch);
                    break;

                case FunctionID.PROFILES_IS_IN_USE:
                    string name_IsInUse = StringMarshaller.Decode(data.Reader, ch);
                    ch.Free(data);
                    bool return_IsInUse = Instance.IsInUse(name_IsInUse);
                    int return_size_IsInUse = 0;
                    return_size_IsInUse += BoolMarshaller.SizeOf(return_IsInUse);
                    returnStream = ch.Allocate(return_size_IsInUse);
                    BoolMarshaller.Encode(returnStream.Writer, return_IsInUse, ch);
                    break;

                case FunctionID.PROFILES_SUBSCRIBE:
                    // On a server connection, Decode gets or creates a proxy for the sent stub id,
                    // so calls the instance makes on the listener go back to the peer.
                    IProfilesListener listener_Subscribe = ProfilesListenerMarshaller.Decode(data.Reader, ch, mBrokers);
                    ch.Free(data);
                    Instance.Subscribe(listener_Subscribe);
                    int return_size_Subscribe = 0;
                    // Even for a void method an empty reply is returned, so the proxy's Send gets
                    // a stream to free.
                    returnStream = ch.Allocate(return_size_Subscribe);
                    break;

                case FunctionID.PROFILES_UNSUBSCRIBE:
                    IProfilesListener listener_Unsubscribe = ProfilesListenerMarshaller.Decode(data.Reader, ch, mBrokers);
                    ch.Free(data);
                    Instance.Unsubscribe(listener_Unsubscribe);
                    int return_size_Unsubscribe = 0;
                    returnStream = ch.Allocate(return_size_Unsubscribe);
                    break;

                default:
                    // An unknown method id is reported through Dus.Fatal, and returnStream is
                    // still null at this point.
                    Dus.Fatal("Unsupported method: " + intMethodId);
                    break;
            }
            return returnStream;
        }

        public void IncreaseReferenceCount()
        {
            // Must already be locked externally.
            mReferenceCount++;
        }

        /// <summary>
        /// Subtracts amount and returns what is left: with a count of 3, an amount of 3 returns 0,
        /// and an amount of 4 makes the count -1 and trips the assert.
        /// </summary>
        public int DecreaseReferenceCount(int amount)
        {
            // Must already be locked externally.
            mReferenceCount -= amount;
            Dus.Assert(mReferenceCount >= 0, "Negative reference count");
            return mReferenceCount;
        }
     
        /// <summary>
        /// Routed through mConnection, passing this stub and its interface type, instead of calling
        /// DecreaseReferenceCount directly, which needs its caller to hold the lock already.
        /// </summary>
        private void DecreaseReferenceCountLocked(int amount)
        {
            //Decrease the stub reference count
            mConnection.DecreaseStubReferenceCount(this, amount, typeof(IProfiles));
        }
    }
}
