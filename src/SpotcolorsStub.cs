/*
 * Dispatches calls arriving from the peer to a local ISpotcolors instance, with one switch case
 * per function id, and keeps a count of the remote references to this stub. Each case reads its
 * arguments in the order the caller wrote them, frees the request before calling Instance, adds up
 * the SizeOf of everything it will send, allocates that reply and encodes the return value first,
 * then the out parameters. Library and listener references travel as 4-byte ids. Their marshallers
 * turn these ids into either local instances behind stubs or proxies for the peer, depending on
 * ch.IsServer, with the two types mapped in opposite directions.
 */
using System.Collections.Generic;
using Ixvera.Proglibs.Dus;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    ///  Representation of a Spotcolors implementation in the server scope.
    /// </summary>
    internal class SpotcolorsStub : IStub
    {
        /// <summary>
        ///  Constructor.
        /// </summary>
        internal SpotcolorsStub(object key, int id, ConnectionHandler ch, IInterfaceBrokers brokers, ISpotcolors instance)
        {
            mModuleId = ch.GetModuleId("colori");
            Key = key;
            Id = id;
            mConnection = ch;
            mBrokers = brokers;

            this.Instance = instance;
        }

        /// <summary>
        /// Every call except remove-ref is forwarded to this object, which is set once in the
        /// constructor.
        /// </summary>
        internal ISpotcolors Instance { get; }

        /// @see colori::IStub::Id
        public int Id { get; }

        /// @see colori::IStub::Key
        public object Key { get; }

        /// @see colori::IStub::LogCall
        public bool LogCall(int methodId)
        {
            // Returns true for every methodId; the id is not inspected.
            return true;
        }

        /// @see colori::IStub::Receive
        public ByteStream Receive(ByteStream data, ConnectionHandler ch)
        {
            // Every handled case assigns an allocated reply; the variable stays null only on the
            // default branch.
            ByteStream sendData = null;

            // Module id
            ByteMarshaller.Decode(data.Reader, ch);
            // Function id
            int functionIdAsInt = IntMarshaller.Decode(data.Reader, ch);
            // The integer is cast without a range check, so an unknown value reaches the default
            // branch.
            FunctionID functionId = (FunctionID) functionIdAsInt;

            switch (functionId)
            {
                // Method Release all references to this object implementation.
                case FunctionID.SPOTCOLORS__REMOVE_REF:
                    {
                        // This is the number of references the sender gives up in this single
                        // message.
                        int amount = IntMarshaller.Decode(data.Reader, ch);

                        // All reads from data are done before both this call and the Free below.
                        DecreaseReferenceCountLocked(amount);

                        sendData = ch.Allocate(0);
                        ch.Free(data);
                        break;
                    }
                // Method 'ResetSpotcolor'
                case FunctionID.SPOTCOLORS_RESET_SPOTCOLOR:
                    {
                        // The list decoder gets mBrokers as well as ch so it can resolve the
                        // elements it reads; every read has to come before the Free on the next
                        // line.
                        List<ISpotcolor> spotcolors = SpotcolorListMarshaller.Decode(data.Reader, ch, mBrokers);
                        // The request buffer is released right after its last read, so it is not
                        // held while Instance runs; in every case a read from data after Free
                        // would use a released buffer.
                        ch.Free(data);
                        this.Instance.ResetSpotcolor(spotcolors);

                        // ResetSpotcolor returns nothing, so the zero-byte reply only acknowledges
                        // the call.
                        int sendDataSize = 0;
                        sendData = ch.Allocate(sendDataSize);
                        break;
                    }
                // Method 'ResetLibrary'
                case FunctionID.SPOTCOLORS_RESET_LIBRARY:
                    {
                        // Where ch.IsServer is true, the id is looked up with ch.GetStub and
                        // mapped back to the library instance that stub wraps; otherwise a proxy
                        // for the peer's library is created or reused.
                        ISpotcolorLibrary library = SpotcolorLibraryMarshaller.Decode(data.Reader, ch, mBrokers);
                        ch.Free(data);
                        bool ret_ = this.Instance.ResetLibrary(library);
                        int sendDataSize = 0;
                        // The reply size is the sum of the SizeOf values of exactly what is
                        // encoded below; adding an encoded value without its size here would make
                        // the reply no longer match its allocation.
                        sendDataSize += BoolMarshaller.SizeOf(ret_);
                        sendData = ch.Allocate(sendDataSize);
                        BoolMarshaller.Encode(sendData.Writer, ret_, ch);
                        break;
                    }
                // Method 'ExportLibrary'
                case FunctionID.SPOTCOLORS_EXPORT_LIBRARY:
                    {
                        ISpotcolorLibrary library = SpotcolorLibraryMarshaller.Decode(data.Reader, ch, mBrokers);
                        ch.Free(data);
                        bool out_returnValue__bool;
                        // The serialized string exists only as an out parameter, so it is produced
                        // by the call and sent back only in the reply.
                        out_returnValue__bool = this.Instance.ExportLibrary(library, out string serializedLibrary_);
                        int sendDataSize = 0;
                        // The reply is the bool, then the string, and the reading side must decode
                        // them in that order.
                        sendDataSize += BoolMarshaller.SizeOf(out_returnValue__bool);
                        sendDataSize += StringMarshaller.SizeOf(serializedLibrary_);
                        sendData = ch.Allocate(sendDataSize);
                        BoolMarshaller.Encode(sendData.Writer, out_returnValue__bool, ch);
                        StringMarshaller.Encode(sendData.Writer, serializedLibrary_, ch);
                        break;
                    }
                // Method 'ParseLibrary'
                case FunctionID.SPOTCOLORS_PARSE_LIBRARY:
                    {
                        string serializedLibrary = StringMarshaller.Decode(data.Reader, ch);
                        ch.Free(data);
                        bool out_returnValue__bool;
                        // The out library is sent back as an id; where ch.IsServer is true,
                        // SpotcolorLibraryMarshaller.Encode creates or reuses a stub for it so the
                        // peer can call it later.
                        out_returnValue__bool = this.Instance.ParseLibrary(serializedLibrary, out ISpotcolorLibrary library);
                        int sendDataSize = 0;
                        sendDataSize += BoolMarshaller.SizeOf(out_returnValue__bool);
                        // SpotcolorLibraryMarshaller.SizeOf ignores its argument and returns 4,
                        // the size of the id that Encode writes; the reply is therefore
                        // BoolMarshaller.SizeOf(result) + 4 bytes.
                        sendDataSize += SpotcolorLibraryMarshaller.SizeOf(library);
                        sendData = ch.Allocate(sendDataSize);
                        BoolMarshaller.Encode(sendData.Writer, out_returnValue__bool, ch);
                        SpotcolorLibraryMarshaller.Encode(sendData.Writer, library, ch, mBrokers);
                        break;
                     }
                // Method 'AddLibrary'
                case FunctionID.SPOTCOLORS_ADD_LIBRARY:
                    {
                        // Here the library comes in as a string rather than an id, and the library
                        // that is created goes back through the out parameter as an id.
                        string library = StringMarshaller.Decode(data.Reader, ch);
                        ch.Free(data);
                        bool out_returnValue__bool;
                        out_returnValue__bool = this.Instance.AddLibrary(library, out ISpotcolorLibrary spotcolorLibrary_);
                        int sendDataSize = 0;
                        sendDataSize += BoolMarshaller.SizeOf(out_returnValue__bool);
                        sendDataSize += SpotcolorLibraryMarshaller.SizeOf(spotcolorLibrary_);
                        sendData = ch.Allocate(sendDataSize);
                        BoolMarshaller.Encode(sendData.Writer, out_returnValue__bool, ch);
                        SpotcolorLibraryMarshaller.Encode(sendData.Writer, spotcolorLibrary_, ch, mBrokers);
                        break;
                    }
                // Method 'RemoveLibrary'
                case FunctionID.SPOTCOLORS_REMOVE_LIBRARY:
                    {
                        ISpotcolorLibrary library = SpotcolorLibraryMarshaller.Decode(data.Reader, ch, mBrokers);
                        ch.Free(data);
                        // The single result is sized and encoded by its own marshaller, which
                        // unlike the list form used by Remove needs no brokers.
                        SpotcolorsRemoveResult ret_ = this.Instance.RemoveLibrary(library);
                        int sendDataSize = 0;
                        sendDataSize += SpotcolorsRemoveResultMarshaller.SizeOf(ret_);
                        sendData = ch.Allocate(sendDataSize);
                        SpotcolorsRemoveResultMarshaller.Encode(sendData.Writer, ret_, ch);
                        break;
                    }
                // Method 'GetNames'
                case FunctionID.SPOTCOLORS_GET_NAMES:
                    {
                        // GetNames, GetSpotColorData and Find take the library as a string, while
                        // ResetLibrary, ExportLibrary and RemoveLibrary take a library reference
                        // decoded from an id.
                        string library = StringMarshaller.Decode(data.Reader, ch);
                        ch.Free(data);
                        List<string> ret_ = this.Instance.GetNames(library);
                        int sendDataSize = 0;
                        sendDataSize += NameListMarshaller.SizeOf(ret_);
                        sendData = ch.Allocate(sendDataSize);
                        NameListMarshaller.Encode(sendData.Writer, ret_, ch, mBrokers);
                        break;
                    }
                // Method 'GetSpotColorData'
                case FunctionID.SPOTCOLORS_GET_SPOT_COLOR_DATA:
                    {
                        string library = StringMarshaller.Decode(data.Reader, ch);
                        ch.Free(data);
                        List<SpotColorData> ret_ = this.Instance.GetSpotColorData(library);
                        int sendDataSize = 0;
                        sendDataSize += SpotColorDataListMarshaller.SizeOf(ret_);
                        sendData = ch.Allocate(sendDataSize);
                        // The list marshaller gets mBrokers so it can encode the elements it
                        // writes; its size was taken from the same list just above.
                        SpotColorDataListMarshaller.Encode(sendData.Writer, ret_, ch, mBrokers);
                        break;
                    }
                // Method 'Find'
                case FunctionID.SPOTCOLORS_FIND:
                    {
                        // Four arguments are read in a fixed order: library, pattern, startIndex,
                        // maxElements. Nothing in the stream labels them, so the sender must write
                        // them in exactly this order.
                        string library = StringMarshaller.Decode(data.Reader, ch);
                        string pattern = StringMarshaller.Decode(data.Reader, ch);
                        int startIndex = IntMarshaller.Decode(data.Reader, ch);
                        int maxElements = IntMarshaller.Decode(data.Reader, ch);
                        ch.Free(data);
                        // startIndex and maxElements reach Instance as they were read; this stub
                        // applies no bounds of its own.
                        List<ISpotcolor> ret_ = this.Instance.Find(library, pattern, startIndex, maxElements);
                        int sendDataSize = 0;
                        sendDataSize += SpotcolorListMarshaller.SizeOf(ret_);
                        sendData = ch.Allocate(sendDataSize);
                        SpotcolorListMarshaller.Encode(sendData.Writer, ret_, ch, mBrokers);
                        break;
                    }
                // Method 'Contains'
                case FunctionID.SPOTCOLORS_CONTAINS:
                    {
                        string name = StringMarshaller.Decode(data.Reader, ch);
                        ch.Free(data);
                        bool ret_ = this.Instance.Contains(name);
                        int sendDataSize = 0;
                        sendDataSize += BoolMarshaller.SizeOf(ret_);
                        sendData = ch.Allocate(sendDataSize);
                        BoolMarshaller.Encode(sendData.Writer, ret_, ch);
                        break;
                    }
                // Method 'Get'
                case FunctionID.SPOTCOLORS_GET:
                    {
                        string name = StringMarshaller.Decode(data.Reader, ch);
                        ch.Free(data);
                        bool out_returnValue__bool;
                        // Get looks a spotcolor up by name alone and GetFromLibrary by name and
                        // library; both replies carry the bool followed by the spotcolor
                        // reference.
                        out_returnValue__bool = this.Instance.Get(name, out ISpotcolor spotcolor_);
                        int sendDataSize = 0;
                        sendDataSize += BoolMarshaller.SizeOf(out_returnValue__bool);
                        sendDataSize += SpotcolorMarshaller.SizeOf(spotcolor_);
                        sendData = ch.Allocate(sendDataSize);
                        BoolMarshaller.Encode(sendData.Writer, out_returnValue__bool, ch);
                        SpotcolorMarshaller.Encode(sendData.Writer, spotcolor_, ch, mBrokers);
                        break;
                    }
                // Method 'GetFromLibrary'
                case FunctionID.SPOTCOLORS_GET_FROM_LIBRARY:
                    {
                        string name = StringMarshaller.Decode(data.Reader, ch);
                        string library = StringMarshaller.Decode(data.Reader, ch);
                        ch.Free(data);
                        bool out_returnValue__bool;
                        out_returnValue__bool = this.Instance.GetFromLibrary(name, library, out ISpotcolor spotcolor_);
                        int sendDataSize = 0;
                        sendDataSize += BoolMarshaller.SizeOf(out_returnValue__bool);
                        sendDataSize += SpotcolorMarshaller.SizeOf(spotcolor_);
                        sendData = ch.Allocate(sendDataSize);
                        BoolMarshaller.Encode(sendData.Writer, out_returnValue__bool, ch);
                        SpotcolorMarshaller.Encode(sendData.Writer, spotcolor_, ch, mBrokers);
                        break;
                    }
                // Method 'Update'
                case FunctionID.SPOTCOLORS_UPDATE:
                    {
                        // The spotcolor reference is decoded with mBrokers, and only the bool
                        // result goes back.
                        ISpotcolor spotcolor = SpotcolorMarshaller.Decode(data.Reader, ch, mBrokers);
                        ch.Free(data);
                        bool ret_ = this.Instance.Update(spotcolor);
                        int sendDataSize = 0;
                        sendDataSize += BoolMarshaller.SizeOf(ret_);
                        sendData = ch.Allocate(sendDataSize);
                        BoolMarshaller.Encode(sendData.Writer, ret_, ch);
                        break;
                    }
                // Method 'GetCopy'
                case FunctionID.SPOTCOLORS_GET_COPY:
                    {
                        string name = StringMarshaller.Decode(data.Reader, ch);
                        string library = StringMarshaller.Decode(data.Reader, ch);
                        ch.Free(data);
                        bool out_returnValue__bool;
                        // GetCopy uses the same name, library and out-spotcolor shape as
                        // GetFromLibrary, and its reply has the same layout.
                        out_returnValue__bool = this.Instance.GetCopy(name, library, out ISpotcolor spotcolor_);
                        int sendDataSize = 0;
                        sendDataSize += BoolMarshaller.SizeOf(out_returnValue__bool);
                        sendDataSize += SpotcolorMarshaller.SizeOf(spotcolor_);
                        sendData = ch.Allocate(sendDataSize);
                        BoolMarshaller.Encode(sendData.Writer, out_returnValue__bool, ch);
                        SpotcolorMarshaller.Encode(sendData.Writer, spotcolor_, ch, mBrokers);
                        break;
                    }
                // Method 'Add'
                case FunctionID.SPOTCOLORS_ADD:
                    {
                        string name = StringMarshaller.Decode(data.Reader, ch);
                        // The Lab value follows the name in the request, and these two fields must
                        // be read in that order.
                        Lab lab = LabMarshaller.Decode(data.Reader, ch, mBrokers);
                        ch.Free(data);
                        bool ret_ = this.Instance.Add(name, lab);
                        int sendDataSize = 0;
                        sendDataSize += BoolMarshaller.SizeOf(ret_);
                        sendData = ch.Allocate(sendDataSize);
                        BoolMarshaller.Encode(sendData.Writer, ret_, ch);
                        break;
                    }
                // Method 'Remove'
                case FunctionID.SPOTCOLORS_REMOVE:
                    {
                        List<ISpotcolor> spotcolors = SpotcolorListMarshaller.Decode(data.Reader, ch, mBrokers);
                        ch.Free(data);
                        // The list of results is sized, allocated and encoded as one value, so the
                        // reply's length depends on how many results Instance returns.
                        List<SpotcolorsRemoveResult> ret_ = this.Instance.Remove(spotcolors);
                        int sendDataSize = 0;
                        sendDataSize += SpotcolorsRemoveResultListMarshaller.SizeOf(ret_);
                        sendData = ch.Allocate(sendDataSize);
                        SpotcolorsRemoveResultListMarshaller.Encode(sendData.Writer, ret_, ch, mBrokers);
                        break;
                    }
                // Method 'Copy'
                case FunctionID.SPOTCOLORS_COPY:
                    {
                        string name = StringMarshaller.Decode(data.Reader, ch);
                        string library = StringMarshaller.Decode(data.Reader, ch);
                        ch.Free(data);
                        bool ret_ = this.Instance.Copy(name, library);
                        int sendDataSize = 0;
                        sendDataSize += BoolMarshaller.SizeOf(ret_);
                        sendData = ch.Allocate(sendDataSize);
                        BoolMarshaller.Encode(sendData.Writer, ret_, ch);
                        break;
                    }
                // Method 'CreateTestChart'
                case FunctionID.SPOTCOLORS_CREATE_TEST_CHART:
                    {
                        // Nine arguments are read in this order: four strings, the CMYK model, the
                        // gray step count, the library name, and the element counts along X and Y.
                        string spotcolorValues = StringMarshaller.Decode(data.Reader, ch);
                        string spotcolorNames = StringMarshaller.Decode(data.Reader, ch);
                        string grayscaleValues = StringMarshaller.Decode(data.Reader, ch);
                        string grayscaleNames = StringMarshaller.Decode(data.Reader, ch);
                        CMYKType model = CMYKTypeMarshaller.Decode(data.Reader, ch, mBrokers);
                        int graySteps = IntMarshaller.Decode(data.Reader, ch);
                        string library = StringMarshaller.Decode(data.Reader, ch);
                        int numElementsX = IntMarshaller.Decode(data.Reader, ch);
                        int numElementsY = IntMarshaller.Decode(data.Reader, ch);
                        ch.Free(data);
                        bool ret_ = this.Instance.CreateTestChart(spotcolorValues, spotcolorNames, grayscaleValues, grayscaleNames, model, graySteps, library, numElementsX, numElementsY);
                        int sendDataSize = 0;
                        sendDataSize += BoolMarshaller.SizeOf(ret_);
                        sendData = ch.Allocate(sendDataSize);
                        BoolMarshaller.Encode(sendData.Writer, ret_, ch);
                        break;
                    }
                // Method 'Subscribe'
                case FunctionID.SPOTCOLORS_SUBSCRIBE:
                    {
                        // The variable named library holds the listener. Where ch.IsServer is
                        // true, the marshaller returns a proxy made by the broker, so the
                        // LibraryAdded, LibraryChanged and LibraryRemoved calls that Instance
                        // later makes on it are sent back over this connection.
                        ISpotcolorLibraryListener library = SpotcolorLibraryListenerMarshaller.Decode(data.Reader, ch, mBrokers);
                        ch.Free(data);
                        this.Instance.Subscribe(library);

                        int sendDataSize = 0;
                        sendData = ch.Allocate(sendDataSize);
                        break;
                    }
                // Method 'Unsubscribe'
                case FunctionID.SPOTCOLORS_UNSUBSCRIBE:
                    {
                        // The same listener id is decoded again; whether this yields the same
                        // object as at Subscribe depends on the connection handler's proxy lookup.
                        ISpotcolorLibraryListener library = SpotcolorLibraryListenerMarshaller.Decode(data.Reader, ch, mBrokers);
                        ch.Free(data);
                        this.Instance.Unsubscribe(library);

                        int sendDataSize = 0;
                        sendData = ch.Allocate(sendDataSize);
                        break;
                    }
                default:
                    // Dus.Fatal handles an unknown function id; if it returns, sendData is still
                    // null when Receive returns.
                    Dus.Fatal("Unsupported method: " + functionIdAsInt);
                    break;
            }
            return sendData;
        }

        public void IncreaseReferenceCount()
        {
            ++mReferenceCount;
        }

        public int DecreaseReferenceCount(int amount)
        {
            // Example: starting at 1, two IncreaseReferenceCount calls give 3, and a remove-ref of
            // 3 leaves 0, which is returned; a larger amount fails the assert.
            mReferenceCount -= amount;

            Dus.Assert(mReferenceCount >= 0, "Negative reference count");

            return mReferenceCount;
        }

        private void DecreaseReferenceCountLocked(int amount)
        {
            // The decrement goes to the connection handler with this stub, the amount and
            // typeof(ISpotcolors) rather than changing mReferenceCount here.
            mConnection.DecreaseStubReferenceCount(this, amount, typeof(ISpotcolors));
        }

        private readonly byte mModuleId;
        /// <summary>
        /// Starts at 1; each IncreaseReferenceCount adds one and each remove-ref subtracts its
        /// amount.
        /// </summary>
        private int mReferenceCount = 1;
        private readonly ConnectionHandler mConnection;
        private readonly IInterfaceBrokers mBrokers; 
    }
}
