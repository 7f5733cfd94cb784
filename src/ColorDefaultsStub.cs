/*
 * Dispatches calls from a proxy to a local color defaults object. Receive skips the module id,
 * reads the function id and handles each case the same way. It decodes any arguments, frees the
 * request and calls the instance. It then sizes a reply with the result's marshaller SizeOf,
 * allocates exactly that and encodes the result into it. Calls with no result answer with an empty
 * buffer. Subscribe and Unsubscribe carry a listener that ColorDefaultsListenerMarshaller turns
 * into a local object. REMOVE_REF passes a reference amount to the connection handler instead of
 * changing the count here.
 */
using Ixvera.Proglibs.Dus;
using Ixvera.Proglibs.Ipc2;
using Ixvera.IFace.Printqualitysettings;

namespace Ixvera.IFace.Colori
{
    class ColorDefaultsStub: IStub
    {
        /// <summary>
        /// Stores the key and id the handler assigns, together with the object that every call is
        /// forwarded to; the module id is looked up under "colori".
        /// </summary>
        internal ColorDefaultsStub(object key, int id, ConnectionHandler ch, IInterfaceBrokers brokers, IColorDefaults instance)
        {
            mModuleId = ch.GetModuleId("colori");
            Key = key;
            Id = id;
            mConnection = ch;
            mBrokers = brokers;
            Instance = instance;
        }

        /// <summary>
        /// Returns true for every method id, so no call is singled out here.
        /// </summary>
        public bool LogCall(int methodId)
        {
            return true;
        }

        public ByteStream Receive(ByteStream data, ConnectionHandler ch)
        {
            // Each handled case assigns a reply buffer; only the default case leaves it null.
            ByteStream retVal = null;
            // Reads and drops the one-byte module id, leaving the reader at the four-byte function
            // id.
            ByteMarshaller.Decode(data.Reader, ch);
            var funcIdInt = IntMarshaller.Decode(data.Reader, ch);
            // The cast accepts any integer; ids without a case fall through to the default.
            var funcId = (FunctionID) funcIdInt;
            switch (funcId)
            {
                case FunctionID.COLORDEFAULTS__REMOVE_REF:
                    {
                        // The number of references the proxy releases at once, read before the
                        // request is freed.
                        var amount = IntMarshaller.Decode(data.Reader, ch);
                        // The decrement goes through the connection handler, which receives this
                        // stub and the interface type, rather than touching mReferenceCount here.
                        DecreaseReferenceCountLocked(amount);
                        // An empty reply is still allocated, so the sender's Send gets an answer.
                        retVal = ch.Allocate(0);
                        ch.Free(data);
                        break;
                    }
                // Getter cases free the request first, because nothing is read from it after the
                // function id.
                case FunctionID.COLORDEFAULTS_GET_DEVICE_RGB_PROFILE:
                    {
                        ch.Free(data);
                        var result = Instance.GetDeviceRGBProfile();
                        // A string reply's size depends on its length, so StringMarshaller.SizeOf
                        // measures it before allocation, and the buffer then holds exactly the
                        // encoded string.
                        var sendSize = 0;
                        sendSize += StringMarshaller.SizeOf(result);
                        retVal = ch.Allocate(sendSize);
                        StringMarshaller.Encode(retVal.Writer, result, ch);
                        break;
                    }
                // Enumerated results such as the rendering intent use their own marshaller for
                // both the size and the encoding, so the allocated size matches the bytes written.
                case FunctionID.COLORDEFAULTS_GET_DEVICE_RGB_INTENT:
                    {
                        ch.Free(data);
                        var result = Instance.GetDeviceRGBIntent();
                        var sendSize = 0;
                        sendSize += RenderingIntentMarshaller.SizeOf(result);
                        retVal = ch.Allocate(sendSize);
                        RenderingIntentMarshaller.Encode(retVal.Writer, result, ch);
                        break;
                    }
                case FunctionID.COLORDEFAULTS_GET_DEVICE_CMYK_PROFILE:
                    {
                        ch.Free(data);
                        var result = Instance.GetDeviceCMYKProfile();
                        var sendSize = 0;
                        sendSize += StringMarshaller.SizeOf(result);
                        retVal = ch.Allocate(sendSize);
                        StringMarshaller.Encode(retVal.Writer, result, ch);
                        break;
                    }
                case FunctionID.COLORDEFAULTS_GET_DEVICE_CMYK_INTENT:
                    {
                        ch.Free(data);
                        var result = Instance.GetDeviceCMYKIntent();
                        var sendSize = 0;
                        sendSize += RenderingIntentMarshaller.SizeOf(result);
                        retVal = ch.Allocate(sendSize);
                        RenderingIntentMarshaller.Encode(retVal.Writer, result, ch);
                        break;
                    }
                // The boolean getters from here on follow one pattern: BoolMarshaller both sizes
                // and writes the single result.
                case FunctionID.COLORDEFAULTS_GET_BLACK_AND_WHITE:
                    {
                        ch.Free(data);
                        var result = Instance.GetBlackAndWhite();
                        var sendSize = 0;
                        sendSize += BoolMarshaller.SizeOf(result);
                        retVal = ch.Allocate(sendSize);
                        BoolMarshaller.Encode(retVal.Writer, result, ch);
                        break;
                    }
                case FunctionID.COLORDEFAULTS_GET_BLACK_PRESERVATION:
                    {
                        ch.Free(data);
                        var result = Instance.GetBlackPreservation();
                        var sendSize = 0;
                        sendSize += BoolMarshaller.SizeOf(result);
                        retVal = ch.Allocate(sendSize);
                        BoolMarshaller.Encode(retVal.Writer, result, ch);
                        break;
                    }
                case FunctionID.COLORDEFAULTS_GET_CMYK_SATURATION_INTENT_ICC_COMPLIENT:
                    {
                        ch.Free(data);
                        var result = Instance.GetCMYKSaturationIntentICCComplient();
                        var sendSize = 0;
                        sendSize += BoolMarshaller.SizeOf(result);
                        retVal = ch.Allocate(sendSize);
                        BoolMarshaller.Encode(retVal.Writer, result, ch);
                        break;
                    }
                case FunctionID.COLORDEFAULTS_GET_IMAGE_SMOOTHING:
                    {
                        ch.Free(data);
                        var result = Instance.GetImageSmoothing();
                        var sendSize = 0;
                        sendSize += BoolMarshaller.SizeOf(result);
                        retVal = ch.Allocate(sendSize);
                        BoolMarshaller.Encode(retVal.Writer, result, ch);
                        break;
                    }
                // Moire reduction is not a bool and goes through its own marshaller type.
                case FunctionID.COLORDEFAULTS_GET_IMAGE_MOIRE_REDUCTION:
                    {
                        ch.Free(data);
                        var result = Instance.GetImageMoireReduction();
                        var sendSize = 0;
                        sendSize += ImageMoireReductionMarshaller.SizeOf(result);
                        retVal = ch.Allocate(sendSize);
                        ImageMoireReductionMarshaller.Encode(retVal.Writer, result, ch);
                        break;
                    }
                case FunctionID.COLORDEFAULTS_GET_PDF_OVERPRINT:
                    {
                        ch.Free(data);
                        var result = Instance.GetPDFOverprint();
                        var sendSize = 0;
                        sendSize += BoolMarshaller.SizeOf(result);
                        retVal = ch.Allocate(sendSize);
                        BoolMarshaller.Encode(retVal.Writer, result, ch);
                        break;
                    }
                case FunctionID.COLORDEFAULTS_GET_SPOTCOLOR_MATCHING:
                    {
                        ch.Free(data);
                        var result = Instance.GetSpotcolorMatching();
                        var sendSize = 0;
                        sendSize += BoolMarshaller.SizeOf(result);
                        retVal = ch.Allocate(sendSize);
                        BoolMarshaller.Encode(retVal.Writer, result, ch);
                        break;
                    }
                case FunctionID.COLORDEFAULTS_GET_DEFAULT_CM_SET:
                    {
                        ch.Free(data);
                        var result = Instance.GetDefaultCMSet();
                        var sendSize = 0;
                        sendSize += StringMarshaller.SizeOf(result);
                        retVal = ch.Allocate(sendSize);
                        StringMarshaller.Encode(retVal.Writer, result, ch);
                        break;
                    }
                // This is the only setter. The new set name is decoded before the request is
                // freed, because the value is read from that buffer.
                case FunctionID.COLORDEFAULTS_SET_DEFAULT_CM_SET:
                    {
                        var value = StringMarshaller.Decode(data.Reader, ch);
                        ch.Free(data);
                        Instance.SetDefaultCMSet(value);
                        var sendSize = 0;
                        // There is no result, so the reply is empty.
                        retVal = ch.Allocate(sendSize);
                        break;
                    }
                case FunctionID.COLORDEFAULTS_GET_DEFAULT_COLOR_MODE:
                    {
                        ch.Free(data);
                        var result = Instance.GetDefaultColorMode();
                        var sendSize = 0;
                        sendSize += StringMarshaller.SizeOf(result);
                        retVal = ch.Allocate(sendSize);
                        StringMarshaller.Encode(retVal.Writer, result, ch);
                        break;
                    }
                case FunctionID.COLORDEFAULTS_GET_PDF_OUTPUT_INTENT:
                    {
                        ch.Free(data);
                        var result = Instance.GetPdfOutputIntent();
                        var sendSize = 0;
                        sendSize += BoolMarshaller.SizeOf(result);
                        retVal = ch.Allocate(sendSize);
                        BoolMarshaller.Encode(retVal.Writer, result, ch);
                        break;
                    }
                // The RGB and CMYK overrule results share OverruleEmbeddedProfileIntentMarshaller.
                case FunctionID.COLORDEFAULTS_GET_OVERRULE_RGB:
                    {
                        ch.Free(data);
                        var result = Instance.GetOverruleRGB();
                        var sendSize = 0;
                        sendSize += OverruleEmbeddedProfileIntentMarshaller.SizeOf(result);
                        retVal = ch.Allocate(sendSize);
                        OverruleEmbeddedProfileIntentMarshaller.Encode(retVal.Writer, result, ch);
                        break;
                    }
                case FunctionID.COLORDEFAULTS_GET_OVERRULE_CMYK:
                    {
                        ch.Free(data);
                        var result = Instance.GetOverruleCMYK();
                        var sendSize = 0;
                        sendSize += OverruleEmbeddedProfileIntentMarshaller.SizeOf(result);
                        retVal = ch.Allocate(sendSize);
                        OverruleEmbeddedProfileIntentMarshaller.Encode(retVal.Writer, result, ch);
                        break;
                    }
                // The four halftone getters return strings and size their replies by length, like
                // the profile getters.
                case FunctionID.COLORDEFAULTS_GET_HALFTONE_FOR_IMAGES:
                    {
                        ch.Free(data);
                        var result = Instance.GetHalftoneForImages();
                        var sendSize = 0;
                        sendSize += StringMarshaller.SizeOf(result);
                        retVal = ch.Allocate(sendSize);
                        StringMarshaller.Encode(retVal.Writer, result, ch);
                        break;
                    }
                case FunctionID.COLORDEFAULTS_GET_HALFTONE_FOR_TEXT:
                    {
                        ch.Free(data);
                        var result = Instance.GetHalftoneForText();
                        var sendSize = 0;
                        sendSize += StringMarshaller.SizeOf(result);
                        retVal = ch.Allocate(sendSize);
                        StringMarshaller.Encode(retVal.Writer, result, ch);
                        break;
                    }
                case FunctionID.COLORDEFAULTS_GET_HALFTONE_FOR_GRAPHICS:
                    {
                        ch.Free(data);
                        var result = Instance.GetHalftoneForGraphics();
                        var sendSize = 0;
                        sendSize += StringMarshaller.SizeOf(result);
                        retVal = ch.Allocate(sendSize);
                        StringMarshaller.Encode(retVal.Writer, result, ch);
                        break;
                    }
                case FunctionID.COLORDEFAULTS_GET_HALFTONE_FOR_GRAPHICS_AND_IMAGES:
                    {
                        ch.Free(data);
                        var result = Instance.GetHalftoneForGraphicsAndImages();
                        var sendSize = 0;
                        sendSize += StringMarshaller.SizeOf(result);
                        retVal = ch.Allocate(sendSize);
                        StringMarshaller.Encode(retVal.Writer, result, ch);
                        break;
                    }
                // Maximum coverage priority, force-black overprint and blackpoint compensation
                // each go out through their own marshaller, sized by that marshaller's SizeOf.
                case FunctionID.COLORDEFAULTS_GET_MAXIMUM_COVERAGE_PRIORITY:
                    {
                        ch.Free(data);
                        var result = Instance.GetMaximumCoveragePriority();
                        var sendSize = 0;
                        sendSize += MaximumCoveragePriorityMarshaller.SizeOf(result);
                        retVal = ch.Allocate(sendSize);
                        MaximumCoveragePriorityMarshaller.Encode(retVal.Writer, result, ch);
                        break;
                    }
                case FunctionID.COLORDEFAULTS_GET_FORCE_BLACK_OVERPRINT:
                    {
                        ch.Free(data);
                        var result = Instance.GetForceBlackOverprint();
                        var sendSize = 0;
                        sendSize += ForceBlackOverprintMarshaller.SizeOf(result);
                        retVal = ch.Allocate(sendSize);
                        ForceBlackOverprintMarshaller.Encode(retVal.Writer, result, ch);
                        break;
                    }
                case FunctionID.COLORDEFAULTS_GET_BLACKPOINT_COMPENSATION_TYPE:
                    {
                        ch.Free(data);
                        var result = Instance.GetBlackpointCompensationType();
                        var sendSize = 0;
                        sendSize += BlackpointCompensationMarshaller.SizeOf(result);
                        retVal = ch.Allocate(sendSize);
                        BlackpointCompensationMarshaller.Encode(retVal.Writer, result, ch);
                        break;
                    }
                case FunctionID.COLORDEFAULTS_SUBSCRIBE:
                    {
                        // The listener arrives as a stub id. Where the handler is the server,
                        // Decode returns a proxy to the client's listener, so notifications the
                        // instance sends later travel back over the connection; otherwise it
                        // returns the local instance behind that id.
                        var listener = ColorDefaultsListenerMarshaller.Decode(data.Reader, ch, mBrokers);
                        ch.Free(data);
                        // The request is freed before Subscribe runs, because the listener has
                        // already been read out of it.
                        Instance.Subscribe(listener);
                        var sendSize = 0;
                        retVal = ch.Allocate(sendSize);
                        break;
                    }
                case FunctionID.COLORDEFAULTS_UNSUBSCRIBE:
                    {
                        // Decoded the same way as for Subscribe, from the stub id written for the
                        // listener.
                        var listener = ColorDefaultsListenerMarshaller.Decode(data.Reader, ch, mBrokers);
                        ch.Free(data);
                        Instance.Unsubscribe(listener);
                        var sendSize = 0;
                        retVal = ch.Allocate(sendSize);
                        break;
                    }
                default:
                    // Any function id without a case is treated as fatal, and the raw integer is
                    // named in the message.
                    Dus.Fatal("Unsupported method: " + funcIdInt);
                    break;
            }

            return retVal;
        }

        /// <summary>
        /// The local object that every case calls into.
        /// </summary>
        internal IColorDefaults Instance { get; }

        public int Id { get; }

        /// <summary>
        /// The key given by the handler at creation, exposed through IStub; Receive does not use
        /// it.
        /// </summary>
        public object Key { get; }

        public void IncreaseReferenceCount()
        {
            mReferenceCount++;
        }

        public int DecreaseReferenceCount(int amount)
        {
            // Subtracts the whole amount at once and returns what remains. Example: a count of 2
            // and an amount of 2 give 0, while an amount of 3 would trip the assert at -1.
            mReferenceCount -= amount;
            Dus.Assert(mReferenceCount >= 0, "Negative reference count");
            return mReferenceCount;
        }

        void DecreaseReferenceCountLocked(int amount)
        {
            // Hands this stub, the amount and the interface type to the connection handler.
            mConnection.DecreaseStubReferenceCount(this, amount, typeof(IColorDefaults));
        }

        readonly byte mModuleId;
        readonly ConnectionHandler mConnection;
        readonly IInterfaceBrokers mBrokers;
        /// <summary>
        /// Starts at 1 for the reference that came with creating the stub.
        /// </summary>
        int mReferenceCount = 1;
    }
}
