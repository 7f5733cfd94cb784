/*
 * Dispatches incoming calls for the ICMSet interface on the serving side and keeps a reference
 * count for the wrapped instance. Receive reads a leading byte and a function id from the request,
 * then decodes that function's arguments. It frees the request buffer, calls the wrapped instance
 * and encodes any result into a newly allocated reply. Strings, ints and bools use plain
 * marshallers, while compound types go through marshallers that also take the broker set. A
 * remove-ref request routes through the connection handler rather than changing the count
 * directly.
 */
using Ixvera.Proglibs.Dus;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    class CMSetStub : IStub
    {
        private readonly byte mModuleId;
        private readonly ConnectionHandler mConnection;
        private readonly IInterfaceBrokers mBrokers;
        
        /// <summary>
        /// Starts at 1, so a newly created stub already holds one reference. For example, after two
        /// IncreaseReferenceCount calls the count is 3.
        /// </summary>
        private int mReferenceCount = 1;

        internal CMSetStub(
            object key,
            int id,
            ConnectionHandler ch,
            IInterfaceBrokers brokers,
            ICMSet instance)
        {
            // The module id is looked up for "colori" on the handler passed in, before any other
            // field is set. Since the field is readonly, this is its only assignment.
            mModuleId = ch.GetModuleId("colori");

            Key = key;
            Id = id;
            mConnection = ch;
            mBrokers = brokers;

            // Every dispatched call in Receive is forwarded to this object; the stub holds no
            // other per-call state.
            Instance = instance;
        }

        internal ICMSet Instance { get; }

        public int Id { get; }
        public object Key { get; }

        /// <remarks>
        /// Log all calls, even those without return value.
        /// </remarks>
        public bool LogCall(int methodId) { return true; }

        /// <summary>
        /// Returns the reply for one request. In each handled case data is passed to ch.Free, so
        /// the caller must not read data after this returns. Setters and clears get an empty reply,
        /// and getters get their encoded result.
        /// </summary>
        public ByteStream Receive(ByteStream data, ConnectionHandler ch)
        {
            ByteStream toSend = null;
            int tempInt;

            // The leading byte is read and not kept, but it must still be consumed, or the
            // function id and every argument after it would be read one byte off.
            ByteMarshaller.Decode(data.Reader, ch);
            // The function id is read as an int and cast to FunctionID below. An id with no
            // matching case falls to the default branch.
            tempInt = IntMarshaller.Decode(data.Reader, ch);

            // Each case keeps one order: decode all arguments, free the request, call the
            // instance, then size, allocate and encode the reply. Arguments must be decoded before
            // ch.Free(data) because they are read from that buffer.
            switch ((FunctionID)tempInt)
            {
                case FunctionID.CMSET__REMOVE_REF:
                {
                    // The amount to remove comes from the request. This is the one case that
                    // allocates the reply before freeing data, and it calls no method on Instance.
                    int toRemove = IntMarshaller.Decode(data.Reader, ch);
                    // Goes through the connection handler instead of DecreaseReferenceCount, so
                    // the count is not changed directly here.
                    DecreaseReferenceCountLocked(toRemove);
                    toSend = ch.Allocate(0);
                    ch.Free(data);
                    break;
                }
                case FunctionID.CMSET_IS_FACTORY_INSTALLED:
                {
                    ch.Free(data);
                    // The request carries no arguments beyond the id, so data is freed before the
                    // call.
                    bool returnValue = Instance.IsFactoryInstalled();
                    int size = 0;
                    // The reply size is taken from the actual return value, so the buffer
                    // allocated next holds exactly the encoded result.
                    size += BoolMarshaller.SizeOf(returnValue);
                    toSend = ch.Allocate(size);
                    BoolMarshaller.Encode(toSend.Writer, returnValue, ch);
                }break;
                case FunctionID.CMSET_GET_DESCRIPTION:
                {
                    ch.Free(data);
                    string returnValue = Instance.GetDescription();
                    int size = 0;
                    size += StringMarshaller.SizeOf(returnValue);
                    toSend = ch.Allocate(size);
                    StringMarshaller.Encode(toSend.Writer, returnValue, ch);
                }break;
                case FunctionID.CMSET_GET_PROFILE:
                {
                    // The single string argument is read before the request is freed.
                    string cmykId = StringMarshaller.Decode(data.Reader, ch);
                    ch.Free(data);
                    string returnValue = Instance.GetProfile(cmykId);
                    int size = 0;
                    size += StringMarshaller.SizeOf(returnValue);
                    toSend = ch.Allocate(size);
                    StringMarshaller.Encode(toSend.Writer, returnValue, ch);
                }break;
                case FunctionID.CMSET_GET_CALIBRATION:
                {
                    // Compound argument types are decoded with mBrokers as well as the handler.
                    HalftoneSheetSide halftone = HalftoneSheetSideMarshaller.Decode(data.Reader, ch, mBrokers);
                    ch.Free(data);
                    CMYKCurves returnValue = Instance.GetCalibration(halftone);
                    int size = 0;
                    size += CMYKCurvesMarshaller.SizeOf(returnValue);
                    toSend = ch.Allocate(size);
                    // The result is encoded with the same broker set that was used for decoding.
                    CMYKCurvesMarshaller.Encode(toSend.Writer, returnValue, ch, mBrokers);
                }break;
                case FunctionID.CMSET_GET_CALIBRATION_DATE:
                {
                    HalftoneSheetSide halftone = HalftoneSheetSideMarshaller.Decode(data.Reader, ch, mBrokers);
                    ch.Free(data);
                    string returnValue = Instance.GetCalibrationDate(halftone);
                    int size = 0;
                    size += StringMarshaller.SizeOf(returnValue);
                    toSend = ch.Allocate(size);
                    StringMarshaller.Encode(toSend.Writer, returnValue, ch);
                }break;
                case FunctionID.CMSET_SET_DESCRIPTION:
                {
                    string description = StringMarshaller.Decode(data.Reader, ch);
                    ch.Free(data);
                    Instance.SetDescription(description);
                    // Setters return nothing but still get a reply buffer of size zero, so the
                    // call is answered with an empty payload.
                    int size = 0;
                    toSend = ch.Allocate(size);
                }break;
                case FunctionID.CMSET_SET_PROFILE:
                {
                    string cmykId = StringMarshaller.Decode(data.Reader, ch);
                    // cmykId is decoded before profileName because both are read in sequence from
                    // one reader. The order here must match the order the caller wrote them.
                    string profileName = StringMarshaller.Decode(data.Reader, ch);
                    ch.Free(data);
                    Instance.SetProfile(cmykId, profileName);
                    int size = 0;
                    toSend = ch.Allocate(size);
                }break;
                case FunctionID.CMSET_SET_CALIBRATION:
                {
                    HalftoneSheetSide halftone = HalftoneSheetSideMarshaller.Decode(data.Reader, ch, mBrokers);
                    // The halftone side comes first and the curves second, read from the same
                    // reader.
                    CMYKCurves curves = CMYKCurvesMarshaller.Decode(data.Reader, ch, mBrokers);
                    ch.Free(data);
                    Instance.SetCalibration(halftone, curves);
                    int size = 0;
                    toSend = ch.Allocate(size);
                }break;
                case FunctionID.CMSET_SET_CALIBRATION_TARGET:
                {
                    HalftoneSheetSide halftone = HalftoneSheetSideMarshaller.Decode(data.Reader, ch, mBrokers);
                    // The calibration target is decoded after the halftone side it applies to.
                    CalibrationTarget target = CalibrationTargetMarshaller.Decode(data.Reader, ch, mBrokers);
                    ch.Free(data);
                    Instance.SetCalibrationTarget(halftone, target);
                    int size = 0;
                    toSend = ch.Allocate(size);
                }break;
                case FunctionID.CMSET_GET_CALIBRATION_TARGET:
                {
                    HalftoneSheetSide halftone = HalftoneSheetSideMarshaller.Decode(data.Reader, ch, mBrokers);
                    ch.Free(data);
                    CalibrationTarget returnValue = Instance.GetCalibrationTarget(halftone);
                    int size = 0;
                    size += CalibrationTargetMarshaller.SizeOf(returnValue);
                    toSend = ch.Allocate(size);
                    CalibrationTargetMarshaller.Encode(toSend.Writer, returnValue, ch, mBrokers);
                }break;
                case FunctionID.CMSET_HAS_CALIBRATION_TARGET:
                {
                    HalftoneSheetSide halftone = HalftoneSheetSideMarshaller.Decode(data.Reader, ch, mBrokers);
                    ch.Free(data);
                    bool returnValue = Instance.HasCalibrationTarget(halftone);
                    int size = 0;
                    size += BoolMarshaller.SizeOf(returnValue);
                    toSend = ch.Allocate(size);
                    BoolMarshaller.Encode(toSend.Writer, returnValue, ch);
                }break;
                case FunctionID.CMSET_HAS_CALIBRATION:
                {
                    HalftoneSheetSide halftone = HalftoneSheetSideMarshaller.Decode(data.Reader, ch, mBrokers);
                    ch.Free(data);
                    bool returnValue = Instance.HasCalibration(halftone);
                    int size = 0;
                    size += BoolMarshaller.SizeOf(returnValue);
                    toSend = ch.Allocate(size);
                    BoolMarshaller.Encode(toSend.Writer, returnValue, ch);
                }break;
                case FunctionID.CMSET_CLEAR_CALIBRATION_TARGET:
                {
                    HalftoneSheetSide halftone = HalftoneSheetSideMarshaller.Decode(data.Reader, ch, mBrokers);
                    ch.Free(data);
                    Instance.ClearCalibrationTarget(halftone);
                    int size = 0;
                    toSend = ch.Allocate(size);
                }break;
                case FunctionID.CMSET_CLEAR_CALIBRATION:
                {
                    HalftoneSheetSide halftone = HalftoneSheetSideMarshaller.Decode(data.Reader, ch, mBrokers);
                    ch.Free(data);
                    Instance.ClearCalibration(halftone);
                    int size = 0;
                    toSend = ch.Allocate(size);
                }break;
                case FunctionID.CMSET_GET_ADJUSTMENT:
                {
                    // The adjustment is looked up by cmykId, the same key that SET_ADJUSTMENT and
                    // CLEAR_ADJUSTMENT read.
                    string cmykId = StringMarshaller.Decode(data.Reader, ch);
                    ch.Free(data);
                    CmykCurveSettings returnValue = Instance.GetAdjustment(cmykId);
                    int size = 0;
                    size += CmykCurveSettingsMarshaller.SizeOf(returnValue);
                    toSend = ch.Allocate(size);
                    CmykCurveSettingsMarshaller.Encode(toSend.Writer, returnValue, ch, mBrokers);
                }break;
                case FunctionID.CMSET_GET_COMBINED:
                {
                    // Five arguments are read in sequence: the side, two optional curve sets, then
                    // the clipped flag and the G7 flag. Swapping any two decodes would misread
                    // every argument after them.
                    HalftoneSheetSide halftone = HalftoneSheetSideMarshaller.Decode(data.Reader, ch, mBrokers);
                    OptionalCMYKCurves baseline = OptionalCMYKCurvesMarshaller.Decode(data.Reader, ch, mBrokers);
                    OptionalCMYKCurves adjustment = OptionalCMYKCurvesMarshaller.Decode(data.Reader, ch, mBrokers);
                    bool isClipped = BoolMarshaller.Decode(data.Reader, ch);
                    bool isG7 = BoolMarshaller.Decode(data.Reader, ch);
                    ch.Free(data);
                    // The combined curves are built from all five decoded arguments. The reply is
                    // sized from the returned curves.
                    CMYKCurves returnValue = Instance.GetCombined(halftone, baseline, adjustment, isClipped, isG7);
                    int size = 0;
                    size += CMYKCurvesMarshaller.SizeOf(returnValue);
                    toSend = ch.Allocate(size);
                    CMYKCurvesMarshaller.Encode(toSend.Writer, returnValue, ch, mBrokers);
                }break;
                case FunctionID.CMSET_GET_CALIBRATION_INTERVAL:
                {
                    ch.Free(data);
                    // The interval is returned as a plain int, and the reply is sized by
                    // IntMarshaller.
                    int returnValue = Instance.GetCalibrationInterval();
                    int size = 0;
                    size += IntMarshaller.SizeOf(returnValue);
                    toSend = ch.Allocate(size);
                    IntMarshaller.Encode(toSend.Writer, returnValue, ch);
                }break;
                case FunctionID.CMSET_SET_CALIBRATION_INTERVAL:
                {
                    // The new interval is read as an int before the request is freed.
                    int interval = IntMarshaller.Decode(data.Reader, ch);
                    ch.Free(data);
                    Instance.SetCalibrationInterval(interval);
                    int size = 0;
                    toSend = ch.Allocate(size);
                }break;
                case FunctionID.CMSET_SET_ADJUSTMENT:
                {
                    string cmykId = StringMarshaller.Decode(data.Reader, ch);
                    // The settings are decoded after the cmykId key they belong to.
                    CmykCurveSettings settings = CmykCurveSettingsMarshaller.Decode(data.Reader, ch, mBrokers);
                    ch.Free(data);
                    Instance.SetAdjustment(cmykId, settings);
                    int size = 0;
                    toSend = ch.Allocate(size);
                }break;
                case FunctionID.CMSET_CLEAR_ADJUSTMENT:
                {
                    string cmykId = StringMarshaller.Decode(data.Reader, ch);
                    ch.Free(data);
                    Instance.ClearAdjustment(cmykId);
                    int size = 0;
                    toSend = ch.Allocate(size);
                }break;
                case FunctionID.CMSET_IS_G7:
                {
                    ch.Free(data);
                    bool returnValue = Instance.IsG7();
                    int size = 0;
                    size += BoolMarshaller.SizeOf(returnValue);
                    toSend = ch.Allocate(size);
                    BoolMarshaller.Encode(toSend.Writer, returnValue, ch);
                }break;
                case FunctionID.CMSET_SET_G7:
                {
                    // The single flag is decoded before data is freed.
                    bool isG7 = BoolMarshaller.Decode(data.Reader, ch);
                    ch.Free(data);
                        Instance.SetG7(isG7);
                    int size = 0;
                    toSend = ch.Allocate(size);
                }break;
                case FunctionID.CMSET_HAS_MEDIA_FOR_CALIBRATION:
                {
                    ch.Free(data);
                    bool returnValue = Instance.HasMediaForCalibration();
                    int size = 0;
                    size += BoolMarshaller.SizeOf(returnValue);
                    toSend = ch.Allocate(size);
                    BoolMarshaller.Encode(toSend.Writer, returnValue, ch);
                }break;
                case FunctionID.CMSET_GET_MEDIA_FOR_CALIBRATION:
                {
                    ch.Free(data);
                    MediaSpecification returnValue = Instance.GetMediaForCalibration();
                    int size = 0;
                    size += MediaSpecificationMarshaller.SizeOf(returnValue);
                    toSend = ch.Allocate(size);
                    MediaSpecificationMarshaller.Encode(toSend.Writer, returnValue, ch, mBrokers);
                }break;
                case FunctionID.CMSET_SET_MEDIA_FOR_CALIBRATION:
                {
                    // The media specification is the only argument and is decoded with the
                    // brokers.
                    MediaSpecification media = MediaSpecificationMarshaller.Decode(data.Reader, ch, mBrokers);
                    ch.Free(data);
                        Instance.SetMediaForCalibration(media);
                    int size = 0;
                    toSend = ch.Allocate(size);
                }break;
                case FunctionID.CMSET_CLEAR_MEDIA_FOR_CALIBRATION:
                {
                    // Like the other parameterless calls, this frees data at once because nothing
                    // follows the function id.
                    ch.Free(data);
                        Instance.ClearMediaForCalibration();
                    int size = 0;
                    toSend = ch.Allocate(size);
                }break;
                case FunctionID.CMSET_HAS_PURE_PAPERWHITE_CMYK:
                {
                    HalftoneSheetSide halftone = HalftoneSheetSideMarshaller.Decode(data.Reader, ch, mBrokers);
                    ch.Free(data);
                    bool returnValue = Instance.HasPurePaperwhiteCmyk(halftone);
                    int size = 0;
                    size += BoolMarshaller.SizeOf(returnValue);
                    toSend = ch.Allocate(size);
                    BoolMarshaller.Encode(toSend.Writer, returnValue, ch);
                }break;
                case FunctionID.CMSET_GET_PURE_PAPERWHITE_CMYK:
                {
                    HalftoneSheetSide halftone = HalftoneSheetSideMarshaller.Decode(data.Reader, ch, mBrokers);
                    ch.Free(data);
                    PurePaperwhiteCmyk returnValue = Instance.GetPurePaperwhiteCmyk(halftone);
                    int size = 0;
                    size += PurePaperwhiteCmykMarshaller.SizeOf(returnValue);
                    toSend = ch.Allocate(size);
                    PurePaperwhiteCmykMarshaller.Encode(toSend.Writer, returnValue, ch, mBrokers);
                }break;
                case FunctionID.CMSET_SET_PURE_PAPERWHITE_CMYK:
                {
                    HalftoneSheetSide halftone = HalftoneSheetSideMarshaller.Decode(data.Reader, ch, mBrokers);
                    // The halftone side precedes the value, the same order used by the other
                    // per-side setters.
                    PurePaperwhiteCmyk value = PurePaperwhiteCmykMarshaller.Decode(data.Reader, ch, mBrokers);
                    ch.Free(data);
                        Instance.SetPurePaperwhiteCmyk(halftone, value);
                    int size = 0;
                    toSend = ch.Allocate(size);
                }break;
                default:
                    // An unknown function id reports a fatal error that includes the numeric id.
                    // On this path toSend is never assigned and stays null.
                    Dus.Fatal("Unsupported method: " + tempInt);
                    break;
            }

            // Either a reply buffer allocated by one of the cases, or null from the default
            // branch.
            return toSend;
        }

        public void IncreaseReferenceCount()
        {
            // Each call adds exactly one; there is no upper bound check.
            mReferenceCount++;
        }

        public int DecreaseReferenceCount(int amount)
        {
            // Subtracts the given amount and returns what remains. For example, a count of 3
            // decreased by 2 returns 1, and decreasing 1 by 2 gives -1, which fails the assertion.
            mReferenceCount -= amount;
            Dus.Assert(mReferenceCount >= 0, "Negative reference count");
            return mReferenceCount;
        }

        private void DecreaseReferenceCountLocked(int amount)
        {
            // Passes this stub, the amount and typeof(ICMSet) to the connection handler held since
            // construction, not the handler given to Receive.
            mConnection.DecreaseStubReferenceCount(this, amount, typeof(ICMSet));
        }

        
    }
}
