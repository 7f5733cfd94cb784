/*
 * Serves a local IProfilesListener to the peer. Receive skips the module byte, switches on the
 * function id, decodes the profile list for a notification, frees the request and calls the
 * listener. Notifications return nothing, so every handled request gets a zero-length reply,
 * allocated only after the listener call returns. A remove-ref request lowers the reference count
 * by the amount the proxy sends.
 */
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    // Unique Stub Backend Implementation

    internal class ProfilesListenerStub : IStub
    {
        internal IProfilesListener Instance { get; }
        private readonly byte mModuleId;
        public int Id { get; }
        public object Key { get; }

        private readonly ConnectionHandler mConnection;
        /// <summary>
        /// Starts at one and is lowered in batches by remove-ref requests.
        /// </summary>
        private int mReferenceCount = 1;
        private readonly IInterfaceBrokers mBrokers;

        internal ProfilesListenerStub(object key, int id, ConnectionHandler ch, IInterfaceBrokers brokers, IProfilesListener instance)
        {
            mModuleId = ch.GetModuleId("colori");
            Key = key;
            Id = id;
            mConnection = ch;
            mBrokers = brokers;
            Instance = instance;
        }

        public bool LogCall(int methodId)
        {
            return true;
        }

        public ByteStream Receive(ByteStream data, ConnectionHandler ch)
        {
            ByteStream result = null;
            ByteMarshaller.Decode(data.Reader, ch);
            int methodId = IntMarshaller.Decode(data.Reader, ch);
            Ixvera.IFace.Colori.FunctionID id = (Ixvera.IFace.Colori.FunctionID)methodId;
            switch(id)
            {
                case Ixvera.IFace.Colori.FunctionID.PROFILESLISTENER__REMOVE_REF:
                    // Method: ReleaseReferences
                    var amount = IntMarshaller.Decode(data.Reader, ch);
                    DecreaseReferenceCountLocked(amount);
                    result = ch.Allocate(0);
                    ch.Free(data);
                    break;
                case  Ixvera.IFace.Colori.FunctionID.PROFILESLISTENER_PROFILES_CHANGED:
                    // Method: ProfilesChanged
                    var changedProfiles = ProfileListMarshaller.Decode(data.Reader, ch, mBrokers);
                    ch.Free(data);
                    Instance.ProfilesChanged( changedProfiles);
                    // Zero bytes: the reply only tells the proxy that the listener call has
                    // returned.
                    int changedSize = 0;
                    result = ch.Allocate(changedSize);
                    break;
                case  Ixvera.IFace.Colori.FunctionID.PROFILESLISTENER_PROFILES_ADDED:
                    // Method: ProfilesAdded
                    var addedProfiles = ProfileListMarshaller.Decode(data.Reader, ch, mBrokers);
                    ch.Free(data);
                    Instance.ProfilesAdded( addedProfiles);
                    int addedSize = 0;
                    result = ch.Allocate(addedSize);
                    break;
                case  Ixvera.IFace.Colori.FunctionID.PROFILESLISTENER_PROFILES_REMOVED:
                    // Method: ProfilesRemoved
                    var removedProfiles = ProfileListMarshaller.Decode(data.Reader, ch, mBrokers);
                    ch.Free(data);
                    Instance.ProfilesRemoved( removedProfiles);
                    int removedSize = 0;
                    result = ch.Allocate(removedSize);
                    break;
                default:
                    // Unknown ids are reported as fatal and leave the result null.
                    Ixvera.Proglibs.Dus.Dus.Fatal("Unsupported method: " + methodId);
                    break;
            }
            return result;
        }

        public void IncreaseReferenceCount()
        {
            ++mReferenceCount;
        }

        public int DecreaseReferenceCount(int amount)
        {
            // For example, a count of 2 and an amount of 2 leaves 0, which is returned; anything
            // below zero trips the assert.
            mReferenceCount -= amount;
            Ixvera.Proglibs.Dus.Dus.Assert(mReferenceCount >= 0, "Negative reference count");
            return mReferenceCount;
        }

        private void DecreaseReferenceCountLocked(int amount)
        {
            // The decrease goes through the connection handler, with the listener interface type.
            mConnection.DecreaseStubReferenceCount(this, amount, typeof(Ixvera.IFace.Colori.IProfilesListener));
        }
    }
}
