/*
 * Serves a local color-modes object to the peer. Receive reads the module byte and function id of
 * an incoming request and decodes that method's arguments. It then frees the request buffer, calls
 * the instance, and returns a newly allocated reply sized for the encoded result. A remove-ref
 * request instead lowers the stub's reference count, through the connection handler, by the amount
 * the proxy accumulated, and gets an empty reply.
 */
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
        /// <summary>
        /// The key the stub was registered under. ColorModesMarshaller passes the object itself as
        /// this key to GetOrCreateStub.
        /// </summary>
        public object Key { get; }

        private readonly ConnectionHandler mConnection;
        /// <summary>
        /// Starts at one for the reference that created the stub. IncreaseReferenceCount raises it
        /// by one, and each remove-ref lowers it by the amount the proxy reports.
        /// </summary>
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

        /// <summary>
        /// Every method id is reported as loggable.
        /// </summary>
        public bool LogCall(int methodId)
        {
            return true;
        }

        public ByteStream Receive(ByteStream data, ConnectionHandler ch)
        {
            ByteStream result = null;
            // The module byte is read only to move past it; its value is not checked here.
            ByteMarshaller.Decode(data.Reader, ch);
            int methodId = IntMarshaller.Decode(data.Reader, ch);
            // Values without a case still cast to the enum and fall through to the default branch.
            Ixvera.IFace.Colori.FunctionID id = (Ixvera.IFace.Colori.FunctionID)methodId;
            switch(id)
            {
                case Ixvera.IFace.Colori.FunctionID.COLORMODES__REMOVE_REF:
                    // Method: ReleaseReferences
                    var amount = IntMarshaller.Decode(data.Reader, ch);
                    DecreaseReferenceCountLocked(amount);
                    // A zero-length reply still gives the proxy's Send something to return, which
                    // the proxy then frees.
                    result = ch.Allocate(0);
                    ch.Free(data);
                    break;
                case  Ixvera.IFace.Colori.FunctionID.COLORMODES_GET_NAMES:
                    // Method: GetNames
                    ch.Free(data);
                    // The request buffer has already been freed before the instance runs. Cases
                    // with arguments decode all of them first, because the reader belongs to that
                    // buffer.
                    List<String> names = Instance.GetNames();
                    int getNamesSize = 0;

                    // The reply is sized from the result first, so the encoder writes into a
                    // buffer of exactly that size.
                    getNamesSize += NameListMarshaller.SizeOf(names);
                    result = ch.Allocate(getNamesSize);
                    NameListMarshaller.Encode(result.Writer, names, ch, mBrokers);
                    break;
                case  Ixvera.IFace.Colori.FunctionID.COLORMODES_FIND:
                    // Method: Find
                    String filter = Ixvera.Proglibs.Ipc2.StringMarshaller.Decode(data.Reader, ch);
                    ch.Free(data);
                    List<String> foundNames = Instance.Find( filter);
                    int findSize = 0;

                    findSize += NameListMarshaller.SizeOf(foundNames);
                    result = ch.Allocate(findSize);
                    NameListMarshaller.Encode(result.Writer, foundNames, ch, mBrokers);
                    break;
                case  Ixvera.IFace.Colori.FunctionID.COLORMODES_CONTAINS:
                    // Method: Contains
                    String  containsName = Ixvera.Proglibs.Ipc2.StringMarshaller.Decode(data.Reader, ch);
                    ch.Free(data);
                    Boolean contains = Instance.Contains( containsName);
                    int containsSize = 0;

                    containsSize += Ixvera.Proglibs.Ipc2.BoolMarshaller.SizeOf(contains);
                    result = ch.Allocate(containsSize);
                    Ixvera.Proglibs.Ipc2.BoolMarshaller.Encode(result.Writer, contains, ch);
                    break;
                case  Ixvera.IFace.Colori.FunctionID.COLORMODES_GET:
                    // Method: Get
                    String  getName = Ixvera.Proglibs.Ipc2.StringMarshaller.Decode(data.Reader, ch);
                    ch.Free(data);
                    IColorMode colorMode = Instance.Get( getName);
                    int getSize = 0;

                    getSize += Ixvera.IFace.Colori.ColorModeMarshaller.SizeOf(colorMode);
                    result = ch.Allocate(getSize);
                    Ixvera.IFace.Colori.ColorModeMarshaller.Encode(result.Writer, colorMode, ch, mBrokers);
                    break;
                case  Ixvera.IFace.Colori.FunctionID.COLORMODES_ADD:
                    // Method: Add
                    String  addName = Ixvera.Proglibs.Ipc2.StringMarshaller.Decode(data.Reader, ch);
                    String  deviceRgbProfile = Ixvera.Proglibs.Ipc2.StringMarshaller.Decode(data.Reader, ch);
                    String  deviceCmykProfile = Ixvera.Proglibs.Ipc2.StringMarshaller.Decode(data.Reader, ch);
                    ch.Free(data);
                    Boolean added = Instance.Add( addName,  deviceRgbProfile,  deviceCmykProfile);
                    int addSize = 0;

                    addSize += Ixvera.Proglibs.Ipc2.BoolMarshaller.SizeOf(added);
                    result = ch.Allocate(addSize);
                    Ixvera.Proglibs.Ipc2.BoolMarshaller.Encode(result.Writer, added, ch);
                    break;
                case  Ixvera.IFace.Colori.FunctionID.COLORMODES_REMOVE:
                    // Method: Remove
                    String  removeName = Ixvera.Proglibs.Ipc2.StringMarshaller.Decode(data.Reader, ch);
                    ch.Free(data);
                    Boolean removed = Instance.Remove( removeName);
                    int removeSize = 0;

                    removeSize += Ixvera.Proglibs.Ipc2.BoolMarshaller.SizeOf(removed);
                    result = ch.Allocate(removeSize);
                    Ixvera.Proglibs.Ipc2.BoolMarshaller.Encode(result.Writer, removed, ch);
                    break;
                case  Ixvera.IFace.Colori.FunctionID.COLORMODES_RENAME:
                    // Method: Rename
                    String  oldName = Ixvera.Proglibs.Ipc2.StringMarshaller.Decode(data.Reader, ch);
                    String  newName = Ixvera.Proglibs.Ipc2.StringMarshaller.Decode(data.Reader, ch);
                    ch.Free(data);
                    Boolean renamed = Instance.Rename( oldName,  newName);
                    int renameSize = 0;

                    renameSize += Ixvera.Proglibs.Ipc2.BoolMarshaller.SizeOf(renamed);
                    result = ch.Allocate(renameSize);
                    Ixvera.Proglibs.Ipc2.BoolMarshaller.Encode(result.Writer, renamed, ch);
                    break;
                default:
                    // Any id without a case is reported as fatal, and no instance method runs for
                    // it.
                    Ixvera.Proglibs.Dus.Dus.Fatal("Unsupported method: " + methodId);
                    break;
            }
            // Null only when the default branch was taken.
            return result;
        }

        public void IncreaseReferenceCount()
        {
            // Raises the count by one, without taking a lock of its own.
            ++mReferenceCount;
        }

        public int DecreaseReferenceCount(int amount)
        {
            // Subtracts a whole batch at once. For example, a count of 3 minus an amount of 3
            // leaves 0, which is returned; a result below zero trips the assert.
            mReferenceCount -= amount;
            Ixvera.Proglibs.Dus.Dus.Assert(mReferenceCount >= 0, "Negative reference count");
            return mReferenceCount;
        }

        private void DecreaseReferenceCountLocked(int amount)
        {
            // Routes the decrease through the connection handler, together with the interface
            // type, instead of changing the count here directly.
            mConnection.DecreaseStubReferenceCount(this, amount, typeof(Ixvera.IFace.Colori.IColorModes));
        }
    }
}
