/*
 * Serves one IColorMode object to a remote peer over the Ipc2 connection. Receive reads a function
 * id from each request, calls the matching getter or setter on Instance, and returns a reply
 * buffer allocated from the connection. Getters encode their return value with the marshaller for
 * its type, while setters decode one argument and return an empty reply. A remove-reference
 * request is handed to the connection together with this stub and the IColorMode type, while
 * IncreaseReferenceCount and DecreaseReferenceCount keep the count itself. Every handled request
 * buffer is freed inside Receive, so the caller must not reuse it afterwards.
 */
using Ixvera.IFace.Printqualitysettings;
using Ixvera.Proglibs.Dus;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
	#region ColorModeStub

	internal class ColorModeStub : IStub
	{
		private readonly byte mModuleId;
		/// <summary>
		/// Only DecreaseReferenceCountLocked reads this; Receive works with the ch it is handed
		/// instead.
		/// </summary>
		private readonly ConnectionHandler mConnection;
		private readonly IInterfaceBrokers mBrokers;
		/// <summary>
		/// Starts at 1, so a freshly built stub already counts the reference held by whoever
		/// created it; IncreaseReferenceCount and DecreaseReferenceCount change it from there.
		/// </summary>
		private int mReferenceCount = 1;

		/// <summary>
		/// Key and id are stored as given and exposed through Key and Id; instance is the object
		/// that every request in Receive is forwarded to.
		/// </summary>
		internal ColorModeStub(object key, int id, ConnectionHandler ch, IInterfaceBrokers brokers, IColorMode instance)
		{
			mModuleId = ch.GetModuleId("colori");
			Key = key;
			Id = id;
			mConnection = ch;
			mBrokers = brokers;
			Instance = instance;
		}

		internal IColorMode Instance { get; }

		/// <summary>
		/// Unique Id of stub object
		/// </summary>
		public int Id { get; }

		public object Key { get; }

		/// <summary>
		/// Returns true for every method id without looking at it.
		/// </summary>
		public bool LogCall(int methodId)
		{
			return true;
		}

		/// <summary>
		/// Takes ownership of data: each handled case frees it, and the reply is a new buffer from
		/// ch.Allocate. The request holds one byte, then an Int32 function id, then the arguments
		/// for that case, if it has any.
		/// </summary>
		public ByteStream Receive(ByteStream data, ConnectionHandler ch)
		{
			ByteStream result = null;
			// The leading byte is read and discarded; it has to be consumed so that the reader
			// sits on the function id.
			ByteMarshaller.Decode(data.Reader, ch);
			int funcId = IntMarshaller.Decode(data.Reader, ch);
			FunctionID id = (FunctionID)funcId;
			switch(id)
			{

				// Reads the Int32 amount before freeing the request, passes it on through
				// DecreaseReferenceCountLocked, and replies with a zero-length buffer. Unlike the
				// getter cases, data is freed here only after the reply is allocated.
				case FunctionID.COLORMODE__REMOVE_REF:
				{
					var amount = IntMarshaller.Decode(data.Reader, ch);
					DecreaseReferenceCountLocked(amount);
					result = ch.Allocate(0);
					ch.Free(data);
				}
				break;
		
				// Every getter case follows one pattern: free the request at once, since a getter
				// carries no arguments; call the Instance getter; size the reply with the SizeOf
				// of the marshaller for that return type; allocate exactly that many bytes; and
				// encode the value into it. A bool getter's reply is
				// BoolMarshaller.SizeOf(returnval) bytes, and a string getter's reply is whatever
				// StringMarshaller.SizeOf reports for that string.
				case FunctionID.COLORMODE_GET_DESCRIPTION:
				{
					ch.Free(data);
					string returnval = Instance.GetDescription();
					int resultSize = 0;
					resultSize += StringMarshaller.SizeOf(returnval);
					result = ch.Allocate(resultSize);
					StringMarshaller.Encode(result.Writer, returnval, ch);
				}
				break;	
				case FunctionID.COLORMODE_GET_FORCE_BLACK_OVERPRINT:
				{
					ch.Free(data);
					var returnval = Instance.GetForceBlackOverprint();
					int resultSize = 0;
					resultSize += ForceBlackOverprintMarshaller.SizeOf(returnval);
					result = ch.Allocate(resultSize);
					ForceBlackOverprintMarshaller.Encode(result.Writer, returnval, ch);
				}
				break;	
				case FunctionID.COLORMODE_GET_BLACKPOINT_COMPENSATION_TYPE:
				{
					ch.Free(data);
					var returnval = Instance.GetBlackpointCompensationType();
					int resultSize = 0;
					resultSize += BlackpointCompensationMarshaller.SizeOf(returnval);
					result = ch.Allocate(resultSize);
					BlackpointCompensationMarshaller.Encode(result.Writer, returnval, ch);
				}
				break;	
				case FunctionID.COLORMODE_GET_BLACK_AND_WHITE:
				{
					ch.Free(data);
					bool returnval = Instance.GetBlackAndWhite();
					int resultSize = 0;
					resultSize += BoolMarshaller.SizeOf(returnval);
					result = ch.Allocate(resultSize);
					BoolMarshaller.Encode(result.Writer, returnval, ch);
				}
				break;	
				case FunctionID.COLORMODE_GET_BLACK_PRESERVATION:
				{
					ch.Free(data);
					bool returnval = Instance.GetBlackPreservation();
					int resultSize = 0;
					resultSize += BoolMarshaller.SizeOf(returnval);
					result = ch.Allocate(resultSize);
					BoolMarshaller.Encode(result.Writer, returnval, ch);
				}
				break;	
				case FunctionID.COLORMODE_GET_CMYK_SATURATION_INTENT_ICC_COMPLIENT:
				{
					ch.Free(data);
					bool returnval = Instance.GetCMYKSaturationIntentICCComplient();
					int resultSize = 0;
					resultSize += BoolMarshaller.SizeOf(returnval);
					result = ch.Allocate(resultSize);
					BoolMarshaller.Encode(result.Writer, returnval, ch);
				}
				break;	
				case FunctionID.COLORMODE_GET_DEVICE_RGB_PROFILE:
				{
					ch.Free(data);
					string returnval = Instance.GetDeviceRGBProfile();
					int resultSize = 0;
					resultSize += StringMarshaller.SizeOf(returnval);
					result = ch.Allocate(resultSize);
					StringMarshaller.Encode(result.Writer, returnval, ch);
				}
				break;	
				// The RGB and CMYK intent getters both use RenderingIntentMarshaller, so their
				// replies share one encoding.
				case FunctionID.COLORMODE_GET_DEVICE_RGB_INTENT:
				{
					ch.Free(data);
					var returnval = Instance.GetDeviceRGBIntent();
					int resultSize = 0;
					resultSize += RenderingIntentMarshaller.SizeOf(returnval);
					result = ch.Allocate(resultSize);
					RenderingIntentMarshaller.Encode(result.Writer, returnval, ch);
				}
				break;	
				case FunctionID.COLORMODE_GET_DEVICE_CMYK_PROFILE:
				{
					ch.Free(data);
					string returnval = Instance.GetDeviceCMYKProfile();
					int resultSize = 0;
					resultSize += StringMarshaller.SizeOf(returnval);
					result = ch.Allocate(resultSize);
					StringMarshaller.Encode(result.Writer, returnval, ch);
				}
				break;	
				case FunctionID.COLORMODE_GET_DEVICE_CMYK_INTENT:
				{
					ch.Free(data);
					var returnval = Instance.GetDeviceCMYKIntent();
					int resultSize = 0;
					resultSize += RenderingIntentMarshaller.SizeOf(returnval);
					result = ch.Allocate(resultSize);
					RenderingIntentMarshaller.Encode(result.Writer, returnval, ch);
				}
				break;	
				case FunctionID.COLORMODE_GET_SPOTCOLOR_MATCHING:
				{
					ch.Free(data);
					bool returnval = Instance.GetSpotcolorMatching();
					int resultSize = 0;
					resultSize += BoolMarshaller.SizeOf(returnval);
					result = ch.Allocate(resultSize);
					BoolMarshaller.Encode(result.Writer, returnval, ch);
				}
				break;	
				case FunctionID.COLORMODE_GET_PDF_OVERPRINT:
				{
					ch.Free(data);
					bool returnval = Instance.GetPDFOverprint();
					int resultSize = 0;
					resultSize += BoolMarshaller.SizeOf(returnval);
					result = ch.Allocate(resultSize);
					BoolMarshaller.Encode(result.Writer, returnval, ch);
				}
				break;	
				case FunctionID.COLORMODE_GET_HALFTONE_FOR_IMAGES:
				{
					ch.Free(data);
					string returnval = Instance.GetHalftoneForImages();
					int resultSize = 0;
					resultSize += StringMarshaller.SizeOf(returnval);
					result = ch.Allocate(resultSize);
					StringMarshaller.Encode(result.Writer, returnval, ch);
				}
				break;	
				case FunctionID.COLORMODE_GET_HALFTONE_FOR_TEXT:
				{
					ch.Free(data);
					string returnval = Instance.GetHalftoneForText();
					int resultSize = 0;
					resultSize += StringMarshaller.SizeOf(returnval);
					result = ch.Allocate(resultSize);
					StringMarshaller.Encode(result.Writer, returnval, ch);
				}
				break;	
				case FunctionID.COLORMODE_GET_HALFTONE_FOR_GRAPHICS:
				{
					ch.Free(data);
					string returnval = Instance.GetHalftoneForGraphics();
					int resultSize = 0;
					resultSize += StringMarshaller.SizeOf(returnval);
					result = ch.Allocate(resultSize);
					StringMarshaller.Encode(result.Writer, returnval, ch);
				}
				break;	
				case FunctionID.COLORMODE_GET_HALFTONE_FOR_GRAPHICS_AND_IMAGES:
				{
					ch.Free(data);
					string returnval = Instance.GetHalftoneForGraphicsAndImages();
					int resultSize = 0;
					resultSize += StringMarshaller.SizeOf(returnval);
					result = ch.Allocate(resultSize);
					StringMarshaller.Encode(result.Writer, returnval, ch);
				}
				break;	
				case FunctionID.COLORMODE_GET_OVERRULE_RGB:
				{
					ch.Free(data);
					var returnval = Instance.GetOverruleRGB();
					int resultSize = 0;
					resultSize += OverruleEmbeddedProfileIntentMarshaller.SizeOf(returnval);
					result = ch.Allocate(resultSize);
					OverruleEmbeddedProfileIntentMarshaller.Encode(result.Writer, returnval, ch);
				}
				break;	
				case FunctionID.COLORMODE_GET_OVERRULE_CMYK:
				{
					ch.Free(data);
					var returnval = Instance.GetOverruleCMYK();
					int resultSize = 0;
					resultSize += OverruleEmbeddedProfileIntentMarshaller.SizeOf(returnval);
					result = ch.Allocate(resultSize);
					OverruleEmbeddedProfileIntentMarshaller.Encode(result.Writer, returnval, ch);
				}
				break;	
				case FunctionID.COLORMODE_GET_PDF_OUTPUT_INTENT:
				{
					ch.Free(data);
					bool returnval = Instance.GetPdfOutputIntent();
					int resultSize = 0;
					resultSize += BoolMarshaller.SizeOf(returnval);
					result = ch.Allocate(resultSize);
					BoolMarshaller.Encode(result.Writer, returnval, ch);
				}
				break;	
				case FunctionID.COLORMODE_GET_COLOR_MAPPING_GROUP:
				{
					ch.Free(data);
					string returnval = Instance.GetColorMappingGroup();
					int resultSize = 0;
					resultSize += StringMarshaller.SizeOf(returnval);
					result = ch.Allocate(resultSize);
					StringMarshaller.Encode(result.Writer, returnval, ch);
				}
				break;	
				// Every setter case follows one pattern: decode the single argument with the
				// marshaller for its type, free the request, pass the value to the Instance
				// setter, and reply with a zero-length buffer.
				case FunctionID.COLORMODE_SET_DESCRIPTION:
				{
		
					// Decoding must come before ch.Free, because the reader pulls from the request
					// buffer that Free releases.
					string value = StringMarshaller.Decode(data.Reader, ch);
					ch.Free(data);
					Instance.SetDescription(value);
					int resultSize = 0;
					result = ch.Allocate(resultSize);
		
				}
				break;
		
				case FunctionID.COLORMODE_SET_FORCE_BLACK_OVERPRINT:
				{
		
					ForceBlackOverprint value = ForceBlackOverprintMarshaller.Decode(data.Reader, ch);
					ch.Free(data);
					Instance.SetForceBlackOverprint(value);
					int resultSize = 0;
					result = ch.Allocate(resultSize);
		
				}
				break;
		
				case FunctionID.COLORMODE_SET_BLACKPOINT_COMPENSATION_TYPE:
				{
		
					BlackpointCompensation value = BlackpointCompensationMarshaller.Decode(data.Reader, ch);
					ch.Free(data);
					Instance.SetBlackpointCompensationType(value);
					int resultSize = 0;
					result = ch.Allocate(resultSize);
		
				}
				break;
		
				case FunctionID.COLORMODE_SET_BLACK_AND_WHITE:
				{
		
					bool value = BoolMarshaller.Decode(data.Reader, ch);
					ch.Free(data);
					Instance.SetBlackAndWhite(value);
					int resultSize = 0;
					result = ch.Allocate(resultSize);
		
				}
				break;
		
				case FunctionID.COLORMODE_SET_BLACK_PRESERVATION:
				{
		
					bool value = BoolMarshaller.Decode(data.Reader, ch);
					ch.Free(data);
					Instance.SetBlackPreservation(value);
					int resultSize = 0;
					result = ch.Allocate(resultSize);
		
				}
				break;
		
				case FunctionID.COLORMODE_SET_CMYK_SATURATION_INTENT_ICC_COMPLIENT:
				{
		
					bool value = BoolMarshaller.Decode(data.Reader, ch);
					ch.Free(data);
					Instance.SetCMYKSaturationIntentICCComplient(value);
					int resultSize = 0;
					result = ch.Allocate(resultSize);
		
				}
				break;
		
				case FunctionID.COLORMODE_SET_DEVICE_RGB_PROFILE:
				{
		
					string value = StringMarshaller.Decode(data.Reader, ch);
					ch.Free(data);
					Instance.SetDeviceRGBProfile(value);
					int resultSize = 0;
					result = ch.Allocate(resultSize);
		
				}
				break;
		
				case FunctionID.COLORMODE_SET_DEVICE_RGB_INTENT:
				{
		
					RenderingIntent value = RenderingIntentMarshaller.Decode(data.Reader, ch);
					ch.Free(data);
					Instance.SetDeviceRGBIntent(value);
					int resultSize = 0;
					result = ch.Allocate(resultSize);
		
				}
				break;
		
				case FunctionID.COLORMODE_SET_DEVICE_CMYK_PROFILE:
				{
		
					string value = StringMarshaller.Decode(data.Reader, ch);
					ch.Free(data);
					Instance.SetDeviceCMYKProfile(value);
					int resultSize = 0;
					result = ch.Allocate(resultSize);
		
				}
				break;
		
				case FunctionID.COLORMODE_SET_DEVICE_CMYK_INTENT:
				{
		
					RenderingIntent value = RenderingIntentMarshaller.Decode(data.Reader, ch);
					ch.Free(data);
					Instance.SetDeviceCMYKIntent(value);
					int resultSize = 0;
					result = ch.Allocate(resultSize);
		
				}
				break;
		
				case FunctionID.COLORMODE_SET_SPOTCOLOR_MATCHING:
				{
		
					bool value = BoolMarshaller.Decode(data.Reader, ch);
					ch.Free(data);
					Instance.SetSpotcolorMatching(value);
					int resultSize = 0;
					result = ch.Allocate(resultSize);
		
				}
				break;
		
				case FunctionID.COLORMODE_SET_PDF_OVERPRINT:
				{
		
					bool value = BoolMarshaller.Decode(data.Reader, ch);
					ch.Free(data);
					Instance.SetPDFOverprint(value);
					int resultSize = 0;
					result = ch.Allocate(resultSize);
		
				}
				break;
		
				case FunctionID.COLORMODE_SET_HALFTONE_FOR_IMAGES:
				{
		
					string value = StringMarshaller.Decode(data.Reader, ch);
					ch.Free(data);
					Instance.SetHalftoneForImages(value);
					int resultSize = 0;
					result = ch.Allocate(resultSize);
		
				}
				break;
		
				case FunctionID.COLORMODE_SET_HALFTONE_FOR_TEXT:
				{
		
					string value = StringMarshaller.Decode(data.Reader, ch);
					ch.Free(data);
					Instance.SetHalftoneForText(value);
					int resultSize = 0;
					result = ch.Allocate(resultSize);
		
				}
				break;
		
				case FunctionID.COLORMODE_SET_HALFTONE_FOR_GRAPHICS:
				{
		
					string value = StringMarshaller.Decode(data.Reader, ch);
					ch.Free(data);
					Instance.SetHalftoneForGraphics(value);
					int resultSize = 0;
					result = ch.Allocate(resultSize);
		
				}
				break;
		
				case FunctionID.COLORMODE_SET_HALFTONE_FOR_GRAPHICS_AND_IMAGES:
				{
		
					string value = StringMarshaller.Decode(data.Reader, ch);
					ch.Free(data);
					Instance.SetHalftoneForGraphicsAndImages(value);
					int resultSize = 0;
					result = ch.Allocate(resultSize);
		
				}
				break;
		
				case FunctionID.COLORMODE_SET_OVERRULE_RGB:
				{
		
					OverruleEmbeddedProfileIntent value = OverruleEmbeddedProfileIntentMarshaller.Decode(data.Reader, ch);
					ch.Free(data);
					Instance.SetOverruleRGB(value);
					int resultSize = 0;
					result = ch.Allocate(resultSize);
		
				}
				break;
		
				case FunctionID.COLORMODE_SET_OVERRULE_CMYK:
				{
		
					OverruleEmbeddedProfileIntent value = OverruleEmbeddedProfileIntentMarshaller.Decode(data.Reader, ch);
					ch.Free(data);
					Instance.SetOverruleCMYK(value);
					int resultSize = 0;
					result = ch.Allocate(resultSize);
		
				}
				break;
		
				case FunctionID.COLORMODE_SET_PDF_OUTPUT_INTENT:
				{
		
					bool value = BoolMarshaller.Decode(data.Reader, ch);
					ch.Free(data);
					Instance.SetPdfOutputIntent(value);
					int resultSize = 0;
					result = ch.Allocate(resultSize);
		
				}
				break;
		
				case FunctionID.COLORMODE_SET_COLOR_MAPPING_GROUP:
				{
		
					string value = StringMarshaller.Decode(data.Reader, ch);
					ch.Free(data);
					Instance.SetColorMappingGroup(value);
					int resultSize = 0;
					result = ch.Allocate(resultSize);
		
				}
				break;

				// An id that matches no case goes to Dus.Fatal with the raw number; data is not
				// freed and result is not assigned in this branch.
				default:
				{
					Dus.Fatal("Unsupported method: " + funcId);
				}
				break;
			}

			// If Dus.Fatal returns, result is still null here; every other case has set it.
			return result;
		}

		/// <summary>
		/// Adds one reference, with no upper bound check.
		/// </summary>
		public void IncreaseReferenceCount()
		{
			++mReferenceCount;
		}

		/// <summary>
		/// Subtracts amount and returns the new count. For example, after one
		/// IncreaseReferenceCount the count is 2: DecreaseReferenceCount(2) returns 0, while
		/// DecreaseReferenceCount(3) would make it -1 and trip the assertion.
		/// </summary>
		public int DecreaseReferenceCount(int amount)
		{
			mReferenceCount -= amount;
			Dus.Assert(mReferenceCount >= 0, "Negative reference count");
			return mReferenceCount;
		}

		/// <summary>
		/// Leaves mReferenceCount alone and instead passes this stub, the amount and
		/// typeof(IColorMode) to the connection's DecreaseStubReferenceCount.
		/// </summary>
		private void DecreaseReferenceCountLocked(int amount)
		{
			mConnection.DecreaseStubReferenceCount(this, amount, typeof(IColorMode));
		}
	}
	#endregion // ColorModeStub
}
