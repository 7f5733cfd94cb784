/*
 * Serves remote calls made on a server-side IConfiguration object. Receive reads and discards a
 * leading byte, then reads an Int32 function id. It calls the matching method on Instance and
 * encodes the result into a reply buffer sized in advance by that result's marshaller. Each known
 * case returns the request buffer to the connection with Free. The reference count starts at one
 * and is lowered through the connection handler when a remove-ref call arrives.
 */
using System.Collections.Generic;
using Ixvera.Proglibs.Ipc2;
using Ixvera.Proglibs.Dus;

namespace Ixvera.IFace.Colori
{
	//[Defines procedures for printer configurations.]
	internal class ConfigurationStub : IStub
	{
		private readonly byte mModuleId;
		private readonly ConnectionHandler mConnection;
		private readonly IInterfaceBrokers mBrokers;
		/// <summary>
		/// This starts at one. IncreaseReferenceCount adds one, and DecreaseReferenceCount
		/// subtracts a caller-given amount.
		/// </summary>
		private int mReferenceCount = 1;

		internal ConfigurationStub(object key, int id, ConnectionHandler ch, IInterfaceBrokers brokers, IConfiguration instance)
		{
			mModuleId = ch.GetModuleId("colori");
			Key = key;
			Id = id;
			mConnection = ch;
			mBrokers = brokers;
			Instance = instance;
		}

		internal IConfiguration Instance { get; private set; }
		public int Id { get; private set; }
		public object Key { get; private set; }

		/// <summary>
		/// Every method id is reported as loggable.
		/// </summary>
		public bool LogCall(int methodId)
		{
			return true;
		}

		public ByteStream Receive(ByteStream data, ConnectionHandler ch)
		{
			ByteStream toSend = null;
			// The byte is read only to move the reader past it, and its value is not used.
			ByteMarshaller.Decode(data.Reader, ch);
			int typeId = IntMarshaller.Decode(data.Reader, ch);
			// The Int32 is cast without a range check, so an id with no matching case falls
			// through to the default branch.
			FunctionID functionId = (FunctionID) typeId;
			switch(functionId)
			{
			case FunctionID.CONFIGURATION__REMOVE_REF:
			{
				// The caller supplies the amount, so one message can drop several references at
				// once. The reply is an empty buffer.
				int amount = IntMarshaller.Decode(data.Reader, ch);
				// This goes through the connection handler, which receives this stub, the amount
				// and the IConfiguration type, instead of changing the count here.
				DecreaseReferenceCountLocked(amount);
				toSend = ch.Allocate(0);
				// Here the request is freed after the reply is allocated, unlike the other cases.
				// The amount was already read, so the order does not affect the result.
				ch.Free(data);
				break;
			}
			case FunctionID.CONFIGURATION_GET_CURVE_PRESETS:
			{
				// The request carries nothing after the function id, so it can be released before
				// Instance is called.
				ch.Free(data);
				ICurvePresets rtn = Instance.GetCurvePresets();
				int toSendSize = 0;
				// Every value-returning case follows this order: ask the marshaller for the
				// encoded size, allocate exactly that much, then encode into the new buffer's
				// writer.
				toSendSize += CurvePresetsMarshaller.SizeOf(rtn);
				toSend = ch.Allocate(toSendSize);
				CurvePresetsMarshaller.Encode(toSend.Writer, rtn, ch, mBrokers);
				break;
			}
			case FunctionID.CONFIGURATION_GET_CM_SETS:
			{
				ch.Free(data);
				ICMSets rtn = Instance.GetCMSets();
				int toSendSize = 0;
				toSendSize += CMSetsMarshaller.SizeOf(rtn);
				toSend = ch.Allocate(toSendSize);
				CMSetsMarshaller.Encode(toSend.Writer, rtn, ch, mBrokers);
				break;
			}
			case FunctionID.CONFIGURATION_GET_INPUT_PROFILES:
			{
				ch.Free(data);
				IProfiles rtn = Instance.GetInputProfiles();
				int toSendSize = 0;
				toSendSize += ProfilesMarshaller.SizeOf(rtn);
				toSend = ch.Allocate(toSendSize);
				ProfilesMarshaller.Encode(toSend.Writer, rtn, ch, mBrokers);
				break;
			}
			case FunctionID.CONFIGURATION_GET_OUTPUT_PROFILES:
			{
				ch.Free(data);
				IProfiles rtn = Instance.GetOutputProfiles();
				int toSendSize = 0;
				toSendSize += ProfilesMarshaller.SizeOf(rtn);
				toSend = ch.Allocate(toSendSize);
				ProfilesMarshaller.Encode(toSend.Writer, rtn, ch, mBrokers);
				break;
			}
			case FunctionID.CONFIGURATION_GET_COLOR_MODES:
			{
				ch.Free(data);
				IColorModes rtn = Instance.GetColorModes();
				int toSendSize = 0;
				toSendSize += ColorModesMarshaller.SizeOf(rtn);
				toSend = ch.Allocate(toSendSize);
				ColorModesMarshaller.Encode(toSend.Writer, rtn, ch, mBrokers);
				break;
			}
			case FunctionID.CONFIGURATION_GET_SPOTCOLORS:
			{
				ch.Free(data);
				ISpotcolors rtn = Instance.GetSpotcolors();
				int toSendSize = 0;
				toSendSize += SpotcolorsMarshaller.SizeOf(rtn);
				toSend = ch.Allocate(toSendSize);
				SpotcolorsMarshaller.Encode(toSend.Writer, rtn, ch, mBrokers);
				break;
			}
			case FunctionID.CONFIGURATION_GET_HALFTONE_NAMES:
			{
				ch.Free(data);
				// The name list goes through NameListMarshaller rather than an interface
				// marshaller.
				List<string> rtn = Instance.GetHalftoneNames();
				int toSendSize = 0;
				toSendSize += NameListMarshaller.SizeOf(rtn);
				toSend = ch.Allocate(toSendSize);
				NameListMarshaller.Encode(toSend.Writer, rtn, ch, mBrokers);
				break;
			}
			case FunctionID.CONFIGURATION_GET_PROFILE_DIRECTORY:
			{
				ch.Free(data);
				string rtn = Instance.GetProfileDirectory();
				int toSendSize = 0;
				toSendSize += StringMarshaller.SizeOf(rtn);
				toSend = ch.Allocate(toSendSize);
				// StringMarshaller.Encode takes no brokers argument, unlike the interface
				// marshallers used in the other cases.
				StringMarshaller.Encode(toSend.Writer, rtn, ch);
				break;
			}
			case FunctionID.CONFIGURATION_CLOSE:
			{
				ch.Free(data);
				// Close returns nothing, so the reply is a zero-length buffer.
				Instance.Close();
				int toSendSize = 0;
				toSend = ch.Allocate(toSendSize);
				break;
			}
			case FunctionID.CONFIGURATION_CALIBRATION_PROCEDURE_COMPLETED:
			{
				ch.Free(data);
				// This also has no return value, so the reply is a zero-length buffer.
				Instance.CalibrationProcedureCompleted();
				int toSendSize = 0;
				toSend = ch.Allocate(toSendSize);
				break;
			}
			case FunctionID.CONFIGURATION_GET_LAST_CALIBRATION_COMPLETED_DATE:
			{
				ch.Free(data);
				// The date is returned and sent as a plain string.
				string rtn = Instance.GetLastCalibrationCompletedDate();
				int toSendSize = 0;
				toSendSize += StringMarshaller.SizeOf(rtn);
				toSend = ch.Allocate(toSendSize);
				StringMarshaller.Encode(toSend.Writer, rtn, ch);
				break;
			}
			case FunctionID.CONFIGURATION_GET_COLOR_MAPPINGS:
			{
				ch.Free(data);
				IColorMappings rtn = Instance.GetColorMappings();
				int toSendSize = 0;
				toSendSize += ColorMappingsMarshaller.SizeOf(rtn);
				toSend = ch.Allocate(toSendSize);
				ColorMappingsMarshaller.Encode(toSend.Writer, rtn, ch, mBrokers);
				break;
			}
			case FunctionID.CONFIGURATION_GET_COLOR_BARS:
			{
				ch.Free(data);
				IColorBars rtn = Instance.GetColorBars();
				int toSendSize = 0;
				toSendSize += ColorBarsMarshaller.SizeOf(rtn);
				toSend = ch.Allocate(toSendSize);
				ColorBarsMarshaller.Encode(toSend.Writer, rtn, ch, mBrokers);
				break;
			}
			case FunctionID.CONFIGURATION_GET_INFORMATION_BARS:
			{
				ch.Free(data);
				IInformationBars rtn = Instance.GetInformationBars();
				int toSendSize = 0;
				toSendSize += InformationBarsMarshaller.SizeOf(rtn);
				toSend = ch.Allocate(toSendSize);
				InformationBarsMarshaller.Encode(toSend.Writer, rtn, ch, mBrokers);
				break;
			}
			case FunctionID.CONFIGURATION_GET_COLOR_DEFAULTS:
			{
				ch.Free(data);
				IColorDefaults rtn = Instance.GetColorDefaults();
				int toSendSize = 0;
				// ColorDefaultsMarshaller.SizeOf returns 4 for any value, so this reply is a
				// single Int32. On a server connection, Encode writes the id of the stub that
				// GetOrCreateStub returns for rtn.
				toSendSize += ColorDefaultsMarshaller.SizeOf(rtn);
				toSend = ch.Allocate(toSendSize);
				ColorDefaultsMarshaller.Encode(toSend.Writer, rtn, ch, mBrokers);
				break;
			}
			case FunctionID.CONFIGURATION_GET_TRAPPING_PRESETS:
			{
				ch.Free(data);
				ITrappingPresets rtn = Instance.GetTrappingPresets();
				int toSendSize = 0;
				toSendSize += TrappingPresetsMarshaller.SizeOf(rtn);
				toSend = ch.Allocate(toSendSize);
				TrappingPresetsMarshaller.Encode(toSend.Writer, rtn, ch, mBrokers);
				break;
			}
			case FunctionID.CONFIGURATION_GET_CONVERSION_DATA:
			{
				ch.Free(data);
				IConversionData rtn = Instance.GetConversionData();
				int toSendSize = 0;
				toSendSize += ConversionDataMarshaller.SizeOf(rtn);
				toSend = ch.Allocate(toSendSize);
				ConversionDataMarshaller.Encode(toSend.Writer, rtn, ch, mBrokers);
				break;
			}
			case FunctionID.CONFIGURATION_GET_PROCEDURE_CONFIGURATION:
			{
				ch.Free(data);
				IProcedureConfiguration rtn = Instance.GetProcedureConfiguration();
				int toSendSize = 0;
				toSendSize += ProcedureConfigurationMarshaller.SizeOf(rtn);
				toSend = ch.Allocate(toSendSize);
				ProcedureConfigurationMarshaller.Encode(toSend.Writer, rtn, ch, mBrokers);
				break;
			}
			case FunctionID.CONFIGURATION_GET_COLOR_VALIDATION:
			{
				ch.Free(data);
				IColorValidation rtn = Instance.GetColorValidation();
				int toSendSize = 0;
				toSendSize += ColorValidationMarshaller.SizeOf(rtn);
				toSend = ch.Allocate(toSendSize);
				ColorValidationMarshaller.Encode(toSend.Writer, rtn, ch, mBrokers);
				break;
			}
				default:
				string msg = "Unsupported method: " + typeId;
				// If Dus.Fatal returns, toSend is still null, and null is what Receive returns.
				Dus.Fatal(msg);
				break;
			}

			return toSend;
		}

		public void IncreaseReferenceCount()
		{
			// Each call adds exactly one, whatever the amount later passed to
			// DecreaseReferenceCount.
			++mReferenceCount;
		}

		public int DecreaseReferenceCount(int amount)
		{
			mReferenceCount -= amount;
			// The assert runs after the subtraction, so the count has already changed when it
			// fails. For example, a count of 3 minus 2 returns 1.
			Dus.Assert(mReferenceCount >= 0, "Negative reference count");
			return mReferenceCount;
		}

		private void DecreaseReferenceCountLocked(int amount)
		{
			// typeof(IConfiguration) tells the handler which interface this stub serves, matching
			// the type the marshallers pass for their own stubs.
			mConnection.DecreaseStubReferenceCount(this, amount, typeof(IConfiguration));
		}
	}
}
