using System;
using System.Collections.Generic;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    // Unique Stub Backend Implementation

    internal class ColorModesStub : IStub
    {
        internal IColorModes Instance { get; }
        private readonly byte mModuleId;
        public int Id { get; }
        public object Key { get; }

        private readonly ConnectionHandler mConnection;
        private int mReferenceCount = 1;
        private readonly IInterfaceBrokers mBrokers;

        internal ColorModesStub(object key, int id, ConnectionHandler ch, IInterfaceBrokers brokers, IColorModes instance)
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

        /// <summary>
        /// The stub id has already been read by the caller; the module id is skipped before
        /// dispatch on the function id.
        /// </summary>
        public ByteStream Receive(ByteStream data, ConnectionHandler ch)
        {
            ByteStream result = null;
            ByteMarshaller.Decode(data.Reader, ch);
            int methodId = IntMarshaller.Decode(data.Reader, ch);
            Ixvera.IFace.Colori.FunctionID id = (Ixvera.IFace.Colori.FunctionID)methodId;
            switch(id)
            {
                case Ixvera.IFace.Colori.FunctionID.COLORMODES__REMOVE_REF:
                    // Method: ReleaseReferences
                    var releaseReferencesarg6 = IntMarshaller.Decode(data.Reader, ch);
                    // Drops as many references as the proxy reports having accumulated.
                    DecreaseReferenceCountLocked(releaseReferencesarg6);
                    result = ch.Allocate(0);
                    ch.Free(data);
                    break;
                case  Ixvera.IFace.Colori.FunctionID.COLORMODES_GET_NAMES:
                    // Method: GetNames
                    ch.Free(data);
                    List<String> getnamesreturnvalue7 = Instance.GetNames();
                    int getnamessize8 = 0;

                    // The reply size is computed from the actual result before allocating, then
                    // encoded into exactly that buffer.
                    getnamessize8 += NameListMarshaller.SizeOf(getnamesreturnvalue7);
                    result = ch.Allocate(getnamessize8);
                    NameListMarshaller.Encode(result.Writer, getnamesreturnvalue7, ch, mBrokers);
                    break;
                case  Ixvera.IFace.Colori.FunctionID.COLORMODES_FIND:
                    // Method: Find
                    String findarg9 = Ixvera.Proglibs.Ipc2.StringMarshaller.Decode(data.Reader, ch);
                    // Arguments are decoded before freeing the request, since the reader points
                    // into its buffer.
                    ch.Free(data);
                    List<String> findreturnvalue10 = Instance.Find( findarg9);
                    int findsize11 = 0;

                    findsize11 += NameListMarshaller.SizeOf(findreturnvalue10);
                    result = ch.Allocate(findsize11);
                    NameListMarshaller.Encode(result.Writer, findreturnvalue10, ch, mBrokers);
                    break;
                case  Ixvera.IFace.Colori.FunctionID.COLORMODES_CONTAINS:
                    // Method: Contains
                    String  containsarg12 = Ixvera.Proglibs.Ipc2.StringMarshaller.Decode(data.Reader, ch);
                    ch.Free(data);
                    Boolean containsreturnvalue13 = Instance.Contains( containsarg12);
                    int containssize14 = 0;

                    containssize14 += Ixvera.Proglibs.Ipc2.BoolMarshaller.SizeOf(containsreturnvalue13);
                    result = ch.Allocate(containssize14);
                    Ixvera.Proglibs.Ipc2.BoolMarshaller.Encode(result.Writer, containsreturnvalue13, ch);
                    break;
                case  Ixvera.IFace.Colori.FunctionID.COLORMODES_GET:
                    // Method: Get
                    String  getarg15 = Ixvera.Proglibs.Ipc2.StringMarshaller.Decode(data.Reader, ch);
                    ch.Free(data);
                    IColorMode getreturnvalue16 = Instance.Get( getarg15);
                    int getsize17 = 0;

                    // A colour mode result is written as a stub id, creating a stub for it on this
                    // side if needed.
                    getsize17 += Ixvera.IFace.Colori.ColorModeMarshaller.SizeOf(getreturnvalue16);
                    result = ch.Allocate(getsize17);
                    Ixvera.IFace.Colori.ColorModeMarshaller.Encode(result.Writer, getreturnvalue16, ch, mBrokers);
                    break;
                case  Ixvera.IFace.Colori.FunctionID.COLORMODES_ADD:
                    // Method: Add
                    String  addarg18 = Ixvera.Proglibs.Ipc2.StringMarshaller.Decode(data.Reader, ch);
                    String  addarg19 = Ixvera.Proglibs.Ipc2.StringMarshaller.Decode(data.Reader, ch);
                    String  addarg20 = Ixvera.Proglibs.Ipc2.StringMarshaller.Decode(data.Reader, ch);
                    ch.Free(data);
                    Boolean addreturnvalue21 = Instance.Add( addarg18,  addarg19,  addarg20);
                    int addsize22 = 0;

                    addsize22 += Ixvera.Proglibs.Ipc2.BoolMarshaller.SizeOf(addreturnvalue21);
                    result = ch.Allocate(addsize22);
                    Ixvera.Proglibs.Ipc2.BoolMarshaller.Encode(result.Writer, addreturnvalue21, ch);
                    break;
                case  Ixvera.IFace.Colori.FunctionID.COLORMODES_REMOVE:
                    // Method: Remove
                    String  removearg23 = Ixvera.Proglibs.Ipc2.StringMarshaller.Decode(data.Reader, ch);
                    ch.Free(data);
                    Boolean removereturnvalue24 = Instance.Remove( removearg23);
                    int removesize25 = 0;

                    removesize25 += Ixvera.Proglibs.Ipc2.BoolMarshaller.SizeOf(removereturnvalue24);
                    result = ch.Allocate(removesize25);
                    Ixvera.Proglibs.Ipc2.BoolMarshaller.Encode(result.Writer, removereturnvalue24, ch);
                    break;
                case  Ixvera.IFace.Colori.FunctionID.COLORMODES_RENAME:
                    // Method: Rename
                    String  renamearg26 = Ixvera.Proglibs.Ipc2.StringMarshaller.Decode(data.Reader, ch);
                    String  renamearg27 = Ixvera.Proglibs.Ipc2.StringMarshaller.Decode(data.Reader, ch);
                    ch.Free(data);
                    Boolean renamereturnvalue28 = Instance.Rename( renamearg26,  renamearg27);
                    int renamesize29 = 0;

                    renamesize29 += Ixvera.Proglibs.Ipc2.BoolMarshaller.SizeOf(renamereturnvalue28);
                    result = ch.Allocate(renamesize29);
                    Ixvera.Proglibs.Ipc2.BoolMarshaller.Encode(result.Writer, renamereturnvalue28, ch);
                    break;
                default:
                    // An unknown id means the two ends disagree on the function table; nothing is
                    // returned.
                    Ixvera.Proglibs.Dus.Dus.Fatal("Unsupported method: " + methodId);
                    break;
            }
            return result;
        }

        public void IncreaseReferenceCount()
        {
            // Not locked here; the connection handler is expected to serialize stub count changes.
            ++mReferenceCount;
        }

        public int DecreaseReferenceCount(int amount)
        {
            mReferenceCount -= amount;
            // A count below zero means more releases arrived than references were handed out.
            Ixvera.Proglibs.Dus.Dus.Assert(mReferenceCount >= 0, "Negative reference count");
            return mReferenceCount;
        }

        private void DecreaseReferenceCountLocked(int amount)
        {
            mConnection.DecreaseStubReferenceCount(this, amount, typeof(Ixvera.IFace.Colori.IColorModes));
        }
    }
}
