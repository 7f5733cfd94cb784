using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Dus = Ixvera.Proglibs.Dus.Dus;
using Ipc2 = Ixvera.Proglibs.Ipc2;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
	/// <summary>
	/// Implements IConfiguration by forwarding each call to the remote side, and IProxy so the
	/// connection handler can count and release it. Every call method follows the same order:
	/// allocate, encode header, send, check the reply, decode, free, then GC.KeepAlive.
	/// </summary>
	internal class ConfigurationProxy : IConfiguration, IProxy
	{
		/// <summary>
		/// Identifies the remote object this proxy stands for. It is the first field of every
		/// request, so the peer can route the call to that object.
		/// </summary>
		public int StubId { get; }
		/// <summary>
		/// Set to true exactly once, inside the lock in ReleaseReferences. The finalizer reads it
		/// without the lock only to skip work when the release already happened.
		/// </summary>
		private bool mDisposed = false;
		/// <summary>
		/// Starts at 1 for the reference this proxy was created with and only grows. It is never
		/// decremented locally. Instead the total is sent in one message, so a proxy handed out
		/// three times tells the peer to drop 3 references at once.
		/// </summary>
		private int mReferenceCount = 1;
		private ConnectionHandler mConnectionHandler;
		/// <summary>
		/// Passed to every decoder that builds an interface-typed result, so nested objects in a
		/// reply can be turned into their own proxies. The string decoders do not take it.
		/// </summary>
		private readonly IInterfaceBrokers mBrokers;
		/// <summary>
		/// Looked up once in the constructor and written as the second field of every request,
		/// between the stub id and the function id.
		/// </summary>
		private byte mModuleId;

		/// <summary>
		/// The handler must already be usable here, since the module id is fetched from it during
		/// construction and not later.
		/// </summary>
		internal ConfigurationProxy(int stubId, ConnectionHandler connectionHandler, IInterfaceBrokers brokers)
		{
			StubId = stubId;
			mConnectionHandler = connectionHandler;
			mBrokers = brokers;
			mModuleId = mConnectionHandler.GetModuleId("colori");
		}

		/// <summary>
		/// Swallows every exception, because an exception escaping a finalizer would terminate the
		/// process.
		/// </summary>
		~ConfigurationProxy()
		{
			try
			{
				if (!mDisposed)
					// Run on the thread pool, so the finalizer thread never waits for the peer's reply.
					System.Threading.Tasks.Task.Run(this.ReleaseReferences);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Idempotent: the first caller, explicit or from the finalizer's task, flips mDisposed
		/// under the lock, and any later caller returns at once. The lock is the same one
		/// IncreaseReferenceCount uses, so a count increase cannot interleave with the flag change.
		/// </summary>
		public void ReleaseReferences()
		{
			lock (this)
			{
				if (mDisposed) return;
				mDisposed = true;
			}
			// Runs whether or not the release message was sent, so the handler never keeps a proxy
			// it has already released.
			// Before the count is read: the handler raises a reused proxy's count under its own lock,
			// which RemoveProxy takes, so no reference joins the count after it is sent.
			mConnectionHandler.RemoveProxy(StubId);

			// When the connection is gone, no message is sent and only the local proxy entry is
			// removed above.
			if (mConnectionHandler.IsConnected)
			{
				// Allocate is given 13 here where the call methods give 9. This message differs
				// from theirs only by the trailing reference-count int.
				var writeStream = mConnectionHandler.Allocate(13);
				IntMarshaller.Encode(writeStream.Writer, StubId, mConnectionHandler);
				ByteMarshaller.Encode(writeStream.Writer, mModuleId, mConnectionHandler);
				IntMarshaller.Encode(writeStream.Writer, (int)FunctionID.CONFIGURATION__REMOVE_REF, mConnectionHandler);
				// Read after RemoveProxy, so it includes every increase the handler made while the
				// proxy was still registered. Example: created once, then handed out twice more,
				// gives 3 here.
				IntMarshaller.Encode(writeStream.Writer, mReferenceCount, mConnectionHandler);
				// The reply carries nothing this method needs, so it is freed without being read.
				var ignoredResultStream = mConnectionHandler.Send(writeStream, true);
				mConnectionHandler.Free(ignoredResultStream);
			}          
		}

		/// <summary>
		/// Counts one more holder of this proxy. The count is only reported to the peer when
		/// ReleaseReferences runs.
		/// </summary>
		public void IncreaseReferenceCount()
		{
			lock (this)
			{
				mReferenceCount++;
			}
		}

		/// <summary>
		/// Template for the call methods below. Each one sends a header-only request with its own
		/// function id and then decodes the reply with the marshaller for its return type.
		/// </summary>
		public ICurvePresets GetCurvePresets()
		{
			var length = 9;
			// Sized for the three header fields encoded below and nothing more, since this call
			// has no arguments.
			var writeStream = mConnectionHandler.Allocate(length);

			IntMarshaller.Encode(writeStream.Writer, StubId, mConnectionHandler);
			ByteMarshaller.Encode(writeStream.Writer, mModuleId, mConnectionHandler);
			IntMarshaller.Encode(writeStream.Writer, (int)FunctionID.CONFIGURATION_GET_CURVE_PRESETS, mConnectionHandler);
			// The method blocks here until the reply stream comes back from the handler.
			var resultStream = mConnectionHandler.Send(writeStream, true);
			// A null reply stream means no answer came back. The method cannot build its return
			// value without one, which is why this check comes before decoding.
			Dus.Assert(resultStream != null, "The connection was lost unexpectedly during method call but 'Configuration.GetCurvePresets' has a return value or out params!", "DUS", "C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\ConfigurationProxy.cs",93, "GetCurvePresets");
			// Decoding reads from the reply stream, so it must finish before the stream is handed
			// back to the handler on the next line.
			var result = CurvePresetsMarshaller.Decode(resultStream.Reader, mConnectionHandler, mBrokers);
			mConnectionHandler.Free(resultStream);

			// Keeps this proxy reachable until the reply is decoded. Otherwise the finalizer could
			// queue ReleaseReferences and drop the remote object while the call is still in
			// flight.
			GC.KeepAlive(this);
			return result;
		}

		/// <summary>
		/// Same request shape as GetCurvePresets; only the function id and the result marshaller
		/// differ.
		/// </summary>
		public ICMSets GetCMSets()
		{
			var length = 9;
			var writeStream = mConnectionHandler.Allocate(length);

			IntMarshaller.Encode(writeStream.Writer, StubId, mConnectionHandler);
			ByteMarshaller.Encode(writeStream.Writer, mModuleId, mConnectionHandler);
			IntMarshaller.Encode(writeStream.Writer, (int)FunctionID.CONFIGURATION_GET_CM_SETS, mConnectionHandler);
			var resultStream = mConnectionHandler.Send(writeStream, true);
			Dus.Assert(resultStream != null, "The connection was lost unexpectedly during method call but 'Configuration.GetCMSets' has a return value or out params!", "DUS", "C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\ConfigurationProxy.cs",112, "GetCMSets");
			var result = CMSetsMarshaller.Decode(resultStream.Reader, mConnectionHandler, mBrokers);
			mConnectionHandler.Free(resultStream);

			GC.KeepAlive(this);
			return result;
		}

		/// <summary>
		/// Shares ProfilesMarshaller and the IProfiles return type with GetOutputProfiles. The two
		/// differ only in the function id they send.
		/// </summary>
		public IProfiles GetInputProfiles()
		{
			var length = 9;
			var writeStream = mConnectionHandler.Allocate(length);

			IntMarshaller.Encode(writeStream.Writer, StubId, mConnectionHandler);
			ByteMarshaller.Encode(writeStream.Writer, mModuleId, mConnectionHandler);
			IntMarshaller.Encode(writeStream.Writer, (int)FunctionID.CONFIGURATION_GET_INPUT_PROFILES, mConnectionHandler);
			var resultStream = mConnectionHandler.Send(writeStream, true);
			Dus.Assert(resultStream != null, "The connection was lost unexpectedly during method call but 'Configuration.GetInputProfiles' has a return value or out params!", "DUS", "C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\ConfigurationProxy.cs",131, "GetInputProfiles");
			var result = ProfilesMarshaller.Decode(resultStream.Reader, mConnectionHandler, mBrokers);
			mConnectionHandler.Free(resultStream);

			GC.KeepAlive(this);
			return result;
		}

		/// <summary>
		/// Counterpart of GetInputProfiles, selected on the remote side purely by the different
		/// function id.
		/// </summary>
		public IProfiles GetOutputProfiles()
		{
			var length = 9;
			var writeStream = mConnectionHandler.Allocate(length);

			IntMarshaller.Encode(writeStream.Writer, StubId, mConnectionHandler);
			ByteMarshaller.Encode(writeStream.Writer, mModuleId, mConnectionHandler);
			IntMarshaller.Encode(writeStream.Writer, (int)FunctionID.CONFIGURATION_GET_OUTPUT_PROFILES, mConnectionHandler);
			var resultStream = mConnectionHandler.Send(writeStream, true);
			Dus.Assert(resultStream != null, "The connection was lost unexpectedly during method call but 'Configuration.GetOutputProfiles' has a return value or out params!", "DUS", "C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\ConfigurationProxy.cs",150, "GetOutputProfiles");
			var result = ProfilesMarshaller.Decode(resultStream.Reader, mConnectionHandler, mBrokers);
			mConnectionHandler.Free(resultStream);

			GC.KeepAlive(this);
			return result;
		}

		/// <summary>
		/// Follows the same send, check, decode and free order as the other getters.
		/// </summary>
		public IColorModes GetColorModes()
		{
			var length = 9;
			var writeStream = mConnectionHandler.Allocate(length);

			IntMarshaller.Encode(writeStream.Writer, StubId, mConnectionHandler);
			ByteMarshaller.Encode(writeStream.Writer, mModuleId, mConnectionHandler);
			IntMarshaller.Encode(writeStream.Writer, (int)FunctionID.CONFIGURATION_GET_COLOR_MODES, mConnectionHandler);
			var resultStream = mConnectionHandler.Send(writeStream, true);
			Dus.Assert(resultStream != null, "The connection was lost unexpectedly during method call but 'Configuration.GetColorModes' has a return value or out params!", "DUS", "C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\ConfigurationProxy.cs",169, "GetColorModes");
			var result = ColorModesMarshaller.Decode(resultStream.Reader, mConnectionHandler, mBrokers);
			mConnectionHandler.Free(resultStream);

			GC.KeepAlive(this);
			return result;
		}

		/// <summary>
		/// Decodes an ISpotcolors result, passing mBrokers so nested remote objects can be wrapped.
		/// </summary>
		public ISpotcolors GetSpotcolors()
		{
			var length = 9;
			var writeStream = mConnectionHandler.Allocate(length);

			IntMarshaller.Encode(writeStream.Writer, StubId, mConnectionHandler);
			ByteMarshaller.Encode(writeStream.Writer, mModuleId, mConnectionHandler);
			IntMarshaller.Encode(writeStream.Writer, (int)FunctionID.CONFIGURATION_GET_SPOTCOLORS, mConnectionHandler);
			var resultStream = mConnectionHandler.Send(writeStream, true);
			Dus.Assert(resultStream != null, "The connection was lost unexpectedly during method call but 'Configuration.GetSpotcolors' has a return value or out params!", "DUS", "C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\ConfigurationProxy.cs",188, "GetSpotcolors");
			var result = SpotcolorsMarshaller.Decode(resultStream.Reader, mConnectionHandler, mBrokers);
			mConnectionHandler.Free(resultStream);

			GC.KeepAlive(this);
			return result;
		}

		/// <summary>
		/// Returns a plain List of strings decoded by NameListMarshaller rather than an interface
		/// proxy. The broker set is still passed to the decoder.
		/// </summary>
		public List<string> GetHalftoneNames()
		{
			var length = 9;
			var writeStream = mConnectionHandler.Allocate(length);

			IntMarshaller.Encode(writeStream.Writer, StubId, mConnectionHandler);
			ByteMarshaller.Encode(writeStream.Writer, mModuleId, mConnectionHandler);
			IntMarshaller.Encode(writeStream.Writer, (int)FunctionID.CONFIGURATION_GET_HALFTONE_NAMES, mConnectionHandler);
			var resultStream = mConnectionHandler.Send(writeStream, true);
			Dus.Assert(resultStream != null, "The connection was lost unexpectedly during method call but 'Configuration.GetHalftoneNames' has a return value or out params!", "DUS", "C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\ConfigurationProxy.cs",207, "GetHalftoneNames");
			var result = NameListMarshaller.Decode(resultStream.Reader, mConnectionHandler, mBrokers);
			mConnectionHandler.Free(resultStream);

			GC.KeepAlive(this);
			return result;
		}

		/// <summary>
		/// Decoded with the shared Ipc2 string marshaller, which takes only the reader and the
		/// handler and no broker set.
		/// </summary>
		public string GetProfileDirectory()
		{
			var length = 9;
			var writeStream = mConnectionHandler.Allocate(length);

			IntMarshaller.Encode(writeStream.Writer, StubId, mConnectionHandler);
			ByteMarshaller.Encode(writeStream.Writer, mModuleId, mConnectionHandler);
			IntMarshaller.Encode(writeStream.Writer, (int)FunctionID.CONFIGURATION_GET_PROFILE_DIRECTORY, mConnectionHandler);
			var resultStream = mConnectionHandler.Send(writeStream, true);
			Dus.Assert(resultStream != null, "The connection was lost unexpectedly during method call but 'Configuration.GetProfileDirectory' has a return value or out params!", "DUS", "C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\ConfigurationProxy.cs",226, "GetProfileDirectory");
			var result = Ipc2.StringMarshaller.Decode(resultStream.Reader, mConnectionHandler);
			mConnectionHandler.Free(resultStream);

			GC.KeepAlive(this);
			return result;
		}

		/// <summary>
		/// Has no return value, so there is no null check and no decode; the reply, if any, is only
		/// freed. This does not release the proxy's references: ReleaseReferences still has to run
		/// for the peer to drop them.
		/// </summary>
		public void Close()
		{
			var length = 9;
			var writeStream = mConnectionHandler.Allocate(length);

			IntMarshaller.Encode(writeStream.Writer, StubId, mConnectionHandler);
			ByteMarshaller.Encode(writeStream.Writer, mModuleId, mConnectionHandler);
			IntMarshaller.Encode(writeStream.Writer, (int)FunctionID.CONFIGURATION_CLOSE, mConnectionHandler);
			var resultStream = mConnectionHandler.Send(writeStream, true);
			mConnectionHandler.Free(resultStream);

			// Still needed with no result, so the finalizer cannot release the remote object
			// before Send returns.
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Same fire-and-wait shape as Close: a header-only request whose reply is freed unread.
		/// </summary>
		public void CalibrationProcedureCompleted()
		{
			var length = 9;
			var writeStream = mConnectionHandler.Allocate(length);

			IntMarshaller.Encode(writeStream.Writer, StubId, mConnectionHandler);
			ByteMarshaller.Encode(writeStream.Writer, mModuleId, mConnectionHandler);
			IntMarshaller.Encode(writeStream.Writer, (int)FunctionID.CONFIGURATION_CALIBRATION_PROCEDURE_COMPLETED, mConnectionHandler);
			var resultStream = mConnectionHandler.Send(writeStream, true);
			mConnectionHandler.Free(resultStream);

			GC.KeepAlive(this);
		}

		/// <summary>
		/// Returns the string exactly as decoded from the reply; no parsing or conversion happens
		/// on this side.
		/// </summary>
		public string GetLastCalibrationCompletedDate()
		{
			var length = 9;
			var writeStream = mConnectionHandler.Allocate(length);

			IntMarshaller.Encode(writeStream.Writer, StubId, mConnectionHandler);
			ByteMarshaller.Encode(writeStream.Writer, mModuleId, mConnectionHandler);
			IntMarshaller.Encode(writeStream.Writer, (int)FunctionID.CONFIGURATION_GET_LAST_CALIBRATION_COMPLETED_DATE, mConnectionHandler);
			var resultStream = mConnectionHandler.Send(writeStream, true);
			Dus.Assert(resultStream != null, "The connection was lost unexpectedly during method call but 'Configuration.GetLastCalibrationCompletedDate' has a return value or out params!", "DUS", "C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\ConfigurationProxy.cs",277, "GetLastCalibrationCompletedDate");
			var result = Ipc2.StringMarshaller.Decode(resultStream.Reader, mConnectionHandler);
			mConnectionHandler.Free(resultStream);

			GC.KeepAlive(this);
			return result;
		}

		/// <summary>
		/// Same pattern as the other interface-returning getters, using ColorMappingsMarshaller for
		/// the reply.
		/// </summary>
		public IColorMappings GetColorMappings()
		{
			var length = 9;
			var writeStream = mConnectionHandler.Allocate(length);

			IntMarshaller.Encode(writeStream.Writer, StubId, mConnectionHandler);
			ByteMarshaller.Encode(writeStream.Writer, mModuleId, mConnectionHandler);
			IntMarshaller.Encode(writeStream.Writer, (int)FunctionID.CONFIGURATION_GET_COLOR_MAPPINGS, mConnectionHandler);
			var resultStream = mConnectionHandler.Send(writeStream, true);
			Dus.Assert(resultStream != null, "The connection was lost unexpectedly during method call but 'Configuration.GetColorMappings' has a return value or out params!", "DUS", "C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\ConfigurationProxy.cs",296, "GetColorMappings");
			var result = ColorMappingsMarshaller.Decode(resultStream.Reader, mConnectionHandler, mBrokers);
			mConnectionHandler.Free(resultStream);

			GC.KeepAlive(this);
			return result;
		}

		/// <summary>
		/// Decodes the reply into an IColorBars via ColorBarsMarshaller.
		/// </summary>
		public IColorBars GetColorBars()
		{
			var length = 9;
			var writeStream = mConnectionHandler.Allocate(length);

			IntMarshaller.Encode(writeStream.Writer, StubId, mConnectionHandler);
			ByteMarshaller.Encode(writeStream.Writer, mModuleId, mConnectionHandler);
			IntMarshaller.Encode(writeStream.Writer, (int)FunctionID.CONFIGURATION_GET_COLOR_BARS, mConnectionHandler);
			var resultStream = mConnectionHandler.Send(writeStream, true);
			Dus.Assert(resultStream != null, "The connection was lost unexpectedly during method call but 'Configuration.GetColorBars' has a return value or out params!", "DUS", "C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\ConfigurationProxy.cs",315, "GetColorBars");
			var result = ColorBarsMarshaller.Decode(resultStream.Reader, mConnectionHandler, mBrokers);
			mConnectionHandler.Free(resultStream);

			GC.KeepAlive(this);
			return result;
		}

		/// <summary>
		/// Decodes the reply into an IInformationBars via InformationBarsMarshaller.
		/// </summary>
		public IInformationBars GetInformationBars()
		{
			var length = 9;
			var writeStream = mConnectionHandler.Allocate(length);

			IntMarshaller.Encode(writeStream.Writer, StubId, mConnectionHandler);
			ByteMarshaller.Encode(writeStream.Writer, mModuleId, mConnectionHandler);
			IntMarshaller.Encode(writeStream.Writer, (int)FunctionID.CONFIGURATION_GET_INFORMATION_BARS, mConnectionHandler);
			var resultStream = mConnectionHandler.Send(writeStream, true);
			Dus.Assert(resultStream != null, "The connection was lost unexpectedly during method call but 'Configuration.GetInformationBars' has a return value or out params!", "DUS", "C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\ConfigurationProxy.cs",334, "GetInformationBars");
			var result = InformationBarsMarshaller.Decode(resultStream.Reader, mConnectionHandler, mBrokers);
			mConnectionHandler.Free(resultStream);

			GC.KeepAlive(this);
			return result;
		}

		/// <summary>
		/// Decodes the reply into an IColorDefaults via ColorDefaultsMarshaller.
		/// </summary>
		public IColorDefaults GetColorDefaults()
		{
			var length = 9;
			var writeStream = mConnectionHandler.Allocate(length);

			IntMarshaller.Encode(writeStream.Writer, StubId, mConnectionHandler);
			ByteMarshaller.Encode(writeStream.Writer, mModuleId, mConnectionHandler);
			IntMarshaller.Encode(writeStream.Writer, (int)FunctionID.CONFIGURATION_GET_COLOR_DEFAULTS, mConnectionHandler);
			var resultStream = mConnectionHandler.Send(writeStream, true);
			Dus.Assert(resultStream != null, "The connection was lost unexpectedly during method call but 'Configuration.GetColorDefaults' has a return value or out params!", "DUS", "C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\ConfigurationProxy.cs",353, "GetColorDefaults");
			var result = ColorDefaultsMarshaller.Decode(resultStream.Reader, mConnectionHandler, mBrokers);
			mConnectionHandler.Free(resultStream);

			GC.KeepAlive(this);
			return result;
		}

		/// <summary>
		/// Decodes the reply into an ITrappingPresets via TrappingPresetsMarshaller.
		/// </summary>
		public ITrappingPresets GetTrappingPresets()
		{
			var length = 9;
			var writeStream = mConnectionHandler.Allocate(length);

			IntMarshaller.Encode(writeStream.Writer, StubId, mConnectionHandler);
			ByteMarshaller.Encode(writeStream.Writer, mModuleId, mConnectionHandler);
			IntMarshaller.Encode(writeStream.Writer, (int)FunctionID.CONFIGURATION_GET_TRAPPING_PRESETS, mConnectionHandler);
			var resultStream = mConnectionHandler.Send(writeStream, true);
			Dus.Assert(resultStream != null, "The connection was lost unexpectedly during method call but 'Configuration.GetTrappingPresets' has a return value or out params!", "DUS", "C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\ConfigurationProxy.cs",372, "GetTrappingPresets");
			var result = TrappingPresetsMarshaller.Decode(resultStream.Reader, mConnectionHandler, mBrokers);
			mConnectionHandler.Free(resultStream);

			GC.KeepAlive(this);
			return result;
		}

		/// <summary>
		/// Decodes the reply into an IConversionData via ConversionDataMarshaller.
		/// </summary>
		public IConversionData GetConversionData()
		{
			var length = 9;
			var writeStream = mConnectionHandler.Allocate(length);

			IntMarshaller.Encode(writeStream.Writer, StubId, mConnectionHandler);
			ByteMarshaller.Encode(writeStream.Writer, mModuleId, mConnectionHandler);
			IntMarshaller.Encode(writeStream.Writer, (int)FunctionID.CONFIGURATION_GET_CONVERSION_DATA, mConnectionHandler);
			var resultStream = mConnectionHandler.Send(writeStream, true);
			Dus.Assert(resultStream != null, "The connection was lost unexpectedly during method call but 'Configuration.GetConversionData' has a return value or out params!", "DUS", "C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\ConfigurationProxy.cs",391, "GetConversionData");
			var result = ConversionDataMarshaller.Decode(resultStream.Reader, mConnectionHandler, mBrokers);
			mConnectionHandler.Free(resultStream);

			GC.KeepAlive(this);
			return result;
		}

		/// <summary>
		/// Decodes the reply into an IProcedureConfiguration via ProcedureConfigurationMarshaller.
		/// </summary>
		public IProcedureConfiguration GetProcedureConfiguration()
		{
			var length = 9;
			var writeStream = mConnectionHandler.Allocate(length);

			IntMarshaller.Encode(writeStream.Writer, StubId, mConnectionHandler);
			ByteMarshaller.Encode(writeStream.Writer, mModuleId, mConnectionHandler);
			IntMarshaller.Encode(writeStream.Writer, (int)FunctionID.CONFIGURATION_GET_PROCEDURE_CONFIGURATION, mConnectionHandler);
			var resultStream = mConnectionHandler.Send(writeStream, true);
			Dus.Assert(resultStream != null, "The connection was lost unexpectedly during method call but 'Configuration.GetProcedureConfiguration' has a return value or out params!", "DUS", "C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\ConfigurationProxy.cs",410, "GetProcedureConfiguration");
			var result = ProcedureConfigurationMarshaller.Decode(resultStream.Reader, mConnectionHandler, mBrokers);
			mConnectionHandler.Free(resultStream);

			GC.KeepAlive(this);
			return result;
		}

		/// <summary>
		/// Last of the getters, sending CONFIGURATION_GET_COLOR_VALIDATION and decoding an
		/// IColorValidation from the reply.
		/// </summary>
		public IColorValidation GetColorValidation()
		{
			var length = 9;
			var writeStream = mConnectionHandler.Allocate(length);

			IntMarshaller.Encode(writeStream.Writer, StubId, mConnectionHandler);
			ByteMarshaller.Encode(writeStream.Writer, mModuleId, mConnectionHandler);
			IntMarshaller.Encode(writeStream.Writer, (int)FunctionID.CONFIGURATION_GET_COLOR_VALIDATION, mConnectionHandler);
			var resultStream = mConnectionHandler.Send(writeStream, true);
			Dus.Assert(resultStream != null, "The connection was lost unexpectedly during method call but 'Configuration.GetColorValidation' has a return value or out params!", "DUS", "C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\ConfigurationProxy.cs",429, "GetColorValidation");
			var result = ColorValidationMarshaller.Decode(resultStream.Reader, mConnectionHandler, mBrokers);
			mConnectionHandler.Free(resultStream);

			// As in every call method, the proxy is kept alive until after the reply stream is
			// freed.
			GC.KeepAlive(this);
			return result;
		}
	}
}
