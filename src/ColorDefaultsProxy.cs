/*
 * Client-side proxy for a remote colour-defaults object reached over an IPC connection. Each
 * interface method writes a request header into a buffer taken from the shared connection handler:
 * the stub id, the module id and a function id, followed by any argument. It sends the buffer,
 * decodes the typed result from the reply, then frees the reply buffer. The proxy counts how many
 * references to the remote object it stands for, starting at one and raised by
 * IncreaseReferenceCount. ReleaseReferences runs at most once, either called directly or from the
 * finalizer on the thread pool. It unregisters the proxy from the handler and, while connected,
 * sends the whole count to the peer in one remove-ref message. mDisposed and mReferenceCount are
 * changed only under lock(this).
 */
using System;
using Ixvera.Proglibs.Ipc2;
using Ixvera.IFace.Printqualitysettings;
namespace Ixvera.IFace.Colori
{
	/// <summary>
	/// Implements IColorDefaults by forwarding every call to the peer, and IProxy so the connection
	/// handler can track, reuse and release it by stub id.
	/// </summary>
	internal class ColorDefaultsProxy : IColorDefaults, Ixvera.Proglibs.Ipc2.IProxy
	{
		/// <summary>
		/// Identifies the remote object on the peer. It is the first field of every request this
		/// proxy sends and the key RemoveProxy uses to unregister it.
		/// </summary>
		public int StubId { get; }
		/// <summary>
		/// Starts at 1 for the reference that created the proxy. Each IncreaseReferenceCount adds
		/// one, and ReleaseReferences sends the final value so the peer drops all of them in one
		/// message.
		/// </summary>
		private int mReferenceCount = 1;
		/// <summary>
		/// The handler must be stored before GetModuleId is called on it, so the assignment order
		/// below matters. brokers is kept only for encoding listener arguments in Subscribe and
		/// Unsubscribe.
		/// </summary>
		internal ColorDefaultsProxy(int stubId,Ixvera.Proglibs.Ipc2.ConnectionHandler connectionHandler,IInterfaceBrokers brokers)
		{
			StubId = stubId;
			mConnectionHandler = connectionHandler;
			mBrokers = brokers;
			// Looked up once by the name "colori" and reused as the second header field of every
			// request, so calls do not repeat the lookup.
			mModuleId = mConnectionHandler.GetModuleId("colori");
		}
		/// <summary>
		/// Finalizer that releases the peer-side references when the proxy is collected without an
		/// explicit ReleaseReferences call.
		/// </summary>
		~ColorDefaultsProxy()
		{
			// The empty catch keeps any exception from scheduling the release out of the finalizer
			// thread, where an unhandled exception would end the process.
			try
			{
				// This read is not locked, so an explicit release may be running at the same time.
				// That is harmless because ReleaseReferences repeats the check under the lock and
				// only the first caller goes on.
				if (!mDisposed)
					{
						// Run on the thread pool, so the finalizer thread never waits for the peer's reply.
						System.Threading.Tasks.Task.Run(ReleaseReferences);
					}
			}
			catch (Exception)
			{
			}
		}
		/// <summary>
		/// Set once, under lock(this), by the first ReleaseReferences call. The finalizer reads it
		/// to skip scheduling a second release.
		/// </summary>
		private bool mDisposed = false;
		/// <summary>
		/// Shared connection used to allocate request buffers, send them, free replies, and
		/// register or unregister this proxy by stub id.
		/// </summary>
		private Ixvera.Proglibs.Ipc2.ConnectionHandler mConnectionHandler;
		/// <summary>
		/// Passed through to the listener marshaller in Subscribe and Unsubscribe. No other method
		/// uses it.
		/// </summary>
		private readonly IInterfaceBrokers mBrokers;
		/// <summary>
		/// One byte on the wire, written after the stub id in every request header.
		/// </summary>
		private byte mModuleId;
		/// <summary>
		/// Releases all references this proxy holds on the remote object. It may be called by user
		/// code or by the finalizer, and only the first call does any work.
		/// </summary>
		public void ReleaseReferences()
		{
			// Test-and-set under the lock: two racing callers, such as an explicit call and the
			// finalizer task, cannot both get past this block, so the handler and the peer see at
			// most one release.
			lock(this)
			{
				if (mDisposed) return;
				mDisposed = true;
			}
			// Runs whether or not the connection is up, so the handler never keeps a stub id whose
			// proxy has been released.
			// Before the count is read: the handler raises a reused proxy's count under its own lock,
			// which RemoveProxy takes, so no reference joins the count after it is sent.
			mConnectionHandler.RemoveProxy(this.StubId);
			
			// Only a live connection can carry the release; when disconnected the message is
			// skipped, but the proxy is still removed from the handler above.
			if (mConnectionHandler.IsConnected)
			{
				// 13 bytes is the same 9-byte header every call uses plus room for the reference
				// count written last.
				Ixvera.Proglibs.Ipc2.ByteStream byteStream = mConnectionHandler.Allocate(13);
				Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStream.Writer,StubId,mConnectionHandler);
				Ixvera.Proglibs.Ipc2.ByteMarshaller.Encode(byteStream.Writer,mModuleId,mConnectionHandler);
				// The remove-ref function id tells the peer to drop references instead of running
				// an interface method.
				Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStream.Writer,(int)FunctionID.COLORDEFAULTS__REMOVE_REF,mConnectionHandler);
				// Sends the whole count in one message. A proxy handed out three times has a count
				// of 3 (1 at creation plus two increments), and the peer is told to drop 3.
				Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStream.Writer,mReferenceCount,mConnectionHandler);
				// The reply carries nothing to read and is only returned to the handler so its
				// buffer is not held.
				Ixvera.Proglibs.Ipc2.ByteStream reply = mConnectionHandler.Send(byteStream,true);
				mConnectionHandler.Free(reply);
			}
		}
		/// <summary>
		/// Records one more reference to the same remote object, so the later release tells the
		/// peer to drop it as well.
		/// </summary>
		public void IncreaseReferenceCount()
		{
			// Locked so concurrent increments are not lost. ReleaseReferences sets mDisposed under
			// the same lock.
			lock(this)
			{
				mReferenceCount++;
			}
		}

		// method 0
		public string GetDeviceRGBProfile()
		{
			// 9 bytes is the size of the header written next: stub id, module id and function id.
			// Methods with no argument need nothing more.
			int sizeOfRequest = 9;
			Ixvera.Proglibs.Ipc2.ByteStream byteStream = mConnectionHandler.Allocate(sizeOfRequest);
			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStream.Writer,StubId,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.ByteMarshaller.Encode(byteStream.Writer,mModuleId,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStream.Writer,(int)FunctionID.COLORDEFAULTS_GET_DEVICE_RGB_PROFILE,mConnectionHandler);
			// Sends the request and returns the reply stream that the result is read from.
			Ixvera.Proglibs.Ipc2.ByteStream reply = mConnectionHandler.Send(byteStream,true);
			// A getter cannot produce a value without a reply, so it asserts one exists before
			// decoding. The message text says a missing reply means the connection was lost.
			Ixvera.Proglibs.Dus.Dus.Assert(reply!=null,"The connection was lost unexpectedly during method call but 'ColorDefaults.GetDeviceRGBProfile' has a return value or out params!","DUS",@"C:\agent01\_work\5\b\Release_Win32\interfaces\InterMediates\colori.ifcodegen\generated\cs2\colori\csharp2\src\ColorDefaultsProxy.cs",93,"GetDeviceRGBProfile");
			// Decoding must happen before Free, because the reader reads from the reply's buffer.
			// The string is held in a local so it outlives the buffer.
			System.String result = Ixvera.Proglibs.Ipc2.StringMarshaller.Decode(reply.Reader,mConnectionHandler);
			mConnectionHandler.Free(reply);
			// Keeps the proxy reachable until the reply has been handled. Without it, the
			// finalizer could schedule ReleaseReferences and drop the remote references while this
			// call on the same stub id is still in flight.
			System.GC.KeepAlive(this);
			return result;



		}

		// method 1
		public Ixvera.IFace.Printqualitysettings.RenderingIntent GetDeviceRGBIntent()
		{
			// Same header-only request as GetDeviceRGBProfile. Only the function id and the
			// decoder for the result differ.
			int sizeOfRequest = 9;
			Ixvera.Proglibs.Ipc2.ByteStream byteStream = mConnectionHandler.Allocate(sizeOfRequest);
			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStream.Writer,StubId,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.ByteMarshaller.Encode(byteStream.Writer,mModuleId,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStream.Writer,(int)FunctionID.COLORDEFAULTS_GET_DEVICE_RGB_INTENT,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.ByteStream reply = mConnectionHandler.Send(byteStream,true);
			Ixvera.Proglibs.Dus.Dus.Assert(reply!=null,"The connection was lost unexpectedly during method call but 'ColorDefaults.GetDeviceRGBIntent' has a return value or out params!","DUS",@"C:\agent01\_work\5\b\Release_Win32\interfaces\InterMediates\colori.ifcodegen\generated\cs2\colori\csharp2\src\ColorDefaultsProxy.cs",112,"GetDeviceRGBIntent");
			// The rendering intent is read by the enum's own marshaller from the shared
			// printqualitysettings namespace, not by a primitive marshaller.
			Ixvera.IFace.Printqualitysettings.RenderingIntent result = Ixvera.IFace.Printqualitysettings.RenderingIntentMarshaller.Decode(reply.Reader,mConnectionHandler);
			mConnectionHandler.Free(reply);
			// Same keep-alive as in the other calls: the proxy must not be finalized before the
			// reply is freed.
			System.GC.KeepAlive(this);
			return result;



		}

		// method 2
		public string GetDeviceCMYKProfile()
		{
			// Header-only request, as in every getter of this class.
			int sizeOfRequest = 9;
			Ixvera.Proglibs.Ipc2.ByteStream byteStream = mConnectionHandler.Allocate(sizeOfRequest);
			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStream.Writer,StubId,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.ByteMarshaller.Encode(byteStream.Writer,mModuleId,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStream.Writer,(int)FunctionID.COLORDEFAULTS_GET_DEVICE_CMYK_PROFILE,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.ByteStream reply = mConnectionHandler.Send(byteStream,true);
			Ixvera.Proglibs.Dus.Dus.Assert(reply!=null,"The connection was lost unexpectedly during method call but 'ColorDefaults.GetDeviceCMYKProfile' has a return value or out params!","DUS",@"C:\agent01\_work\5\b\Release_Win32\interfaces\InterMediates\colori.ifcodegen\generated\cs2\colori\csharp2\src\ColorDefaultsProxy.cs",131,"GetDeviceCMYKProfile");
			// Decoded as a string, the same way as the RGB profile.
			System.String result = Ixvera.Proglibs.Ipc2.StringMarshaller.Decode(reply.Reader,mConnectionHandler);
			mConnectionHandler.Free(reply);
			System.GC.KeepAlive(this);
			return result;



		}

		// method 3
		public Ixvera.IFace.Printqualitysettings.RenderingIntent GetDeviceCMYKIntent()
		{
			// Header-only request that differs from GetDeviceRGBIntent only in its function id.
			int sizeOfRequest = 9;
			Ixvera.Proglibs.Ipc2.ByteStream byteStream = mConnectionHandler.Allocate(sizeOfRequest);
			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStream.Writer,StubId,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.ByteMarshaller.Encode(byteStream.Writer,mModuleId,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStream.Writer,(int)FunctionID.COLORDEFAULTS_GET_DEVICE_CMYK_INTENT,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.ByteStream reply = mConnectionHandler.Send(byteStream,true);
			Ixvera.Proglibs.Dus.Dus.Assert(reply!=null,"The connection was lost unexpectedly during method call but 'ColorDefaults.GetDeviceCMYKIntent' has a return value or out params!","DUS",@"C:\agent01\_work\5\b\Release_Win32\interfaces\InterMediates\colori.ifcodegen\generated\cs2\colori\csharp2\src\ColorDefaultsProxy.cs",150,"GetDeviceCMYKIntent");
			// Uses the same RenderingIntent marshaller as the RGB intent getter.
			Ixvera.IFace.Printqualitysettings.RenderingIntent result = Ixvera.IFace.Printqualitysettings.RenderingIntentMarshaller.Decode(reply.Reader,mConnectionHandler);
			mConnectionHandler.Free(reply);
			System.GC.KeepAlive(this);
			return result;



		}

		// method 4
		public bool GetBlackAndWhite()
		{
			// Header-only request. The result is a single boolean decoded from the reply.
			int sizeOfRequest = 9;
			Ixvera.Proglibs.Ipc2.ByteStream byteStream = mConnectionHandler.Allocate(sizeOfRequest);
			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStream.Writer,StubId,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.ByteMarshaller.Encode(byteStream.Writer,mModuleId,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStream.Writer,(int)FunctionID.COLORDEFAULTS_GET_BLACK_AND_WHITE,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.ByteStream reply = mConnectionHandler.Send(byteStream,true);
			Ixvera.Proglibs.Dus.Dus.Assert(reply!=null,"The connection was lost unexpectedly during method call but 'ColorDefaults.GetBlackAndWhite' has a return value or out params!","DUS",@"C:\agent01\_work\5\b\Release_Win32\interfaces\InterMediates\colori.ifcodegen\generated\cs2\colori\csharp2\src\ColorDefaultsProxy.cs",169,"GetBlackAndWhite");
			// BoolMarshaller reads the flag from the reply before the buffer is returned to the
			// handler.
			System.Boolean result = Ixvera.Proglibs.Ipc2.BoolMarshaller.Decode(reply.Reader,mConnectionHandler);
			mConnectionHandler.Free(reply);
			System.GC.KeepAlive(this);
			return result;



		}

		// method 5
		public bool GetBlackPreservation()
		{
			// Same boolean getter pattern as GetBlackAndWhite, with its own function id.
			int sizeOfRequest = 9;
			Ixvera.Proglibs.Ipc2.ByteStream byteStream = mConnectionHandler.Allocate(sizeOfRequest);
			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStream.Writer,StubId,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.ByteMarshaller.Encode(byteStream.Writer,mModuleId,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStream.Writer,(int)FunctionID.COLORDEFAULTS_GET_BLACK_PRESERVATION,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.ByteStream reply = mConnectionHandler.Send(byteStream,true);
			Ixvera.Proglibs.Dus.Dus.Assert(reply!=null,"The connection was lost unexpectedly during method call but 'ColorDefaults.GetBlackPreservation' has a return value or out params!","DUS",@"C:\agent01\_work\5\b\Release_Win32\interfaces\InterMediates\colori.ifcodegen\generated\cs2\colori\csharp2\src\ColorDefaultsProxy.cs",188,"GetBlackPreservation");
			// The flag is copied into a local before Free, so the value stays valid after the
			// buffer is released.
			System.Boolean result = Ixvera.Proglibs.Ipc2.BoolMarshaller.Decode(reply.Reader,mConnectionHandler);
			mConnectionHandler.Free(reply);
			System.GC.KeepAlive(this);
			return result;



		}

		// method 6
		public bool GetCMYKSaturationIntentICCComplient()
		{
			// Header-only request for another boolean setting. The function id is the only field
			// that varies.
			int sizeOfRequest = 9;
			Ixvera.Proglibs.Ipc2.ByteStream byteStream = mConnectionHandler.Allocate(sizeOfRequest);
			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStream.Writer,StubId,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.ByteMarshaller.Encode(byteStream.Writer,mModuleId,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStream.Writer,(int)FunctionID.COLORDEFAULTS_GET_CMYK_SATURATION_INTENT_ICC_COMPLIENT,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.ByteStream reply = mConnectionHandler.Send(byteStream,true);
			Ixvera.Proglibs.Dus.Dus.Assert(reply!=null,"The connection was lost unexpectedly during method call but 'ColorDefaults.GetCMYKSaturationIntentICCComplient' has a return value or out params!","DUS",@"C:\agent01\_work\5\b\Release_Win32\interfaces\InterMediates\colori.ifcodegen\generated\cs2\colori\csharp2\src\ColorDefaultsProxy.cs",207,"GetCMYKSaturationIntentICCComplient");
			// Decoded with the boolean marshaller, like the other flag getters.
			System.Boolean result = Ixvera.Proglibs.Ipc2.BoolMarshaller.Decode(reply.Reader,mConnectionHandler);
			mConnectionHandler.Free(reply);
			System.GC.KeepAlive(this);
			return result;



		}

		// method 7
		public bool GetImageSmoothing()
		{
			// Header-only request. Like every call here, it assumes the handler's Allocate returns
			// a writable buffer of the requested size.
			int sizeOfRequest = 9;
			Ixvera.Proglibs.Ipc2.ByteStream byteStream = mConnectionHandler.Allocate(sizeOfRequest);
			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStream.Writer,StubId,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.ByteMarshaller.Encode(byteStream.Writer,mModuleId,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStream.Writer,(int)FunctionID.COLORDEFAULTS_GET_IMAGE_SMOOTHING,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.ByteStream reply = mConnectionHandler.Send(byteStream,true);
			Ixvera.Proglibs.Dus.Dus.Assert(reply!=null,"The connection was lost unexpectedly during method call but 'ColorDefaults.GetImageSmoothing' has a return value or out params!","DUS",@"C:\agent01\_work\5\b\Release_Win32\interfaces\InterMediates\colori.ifcodegen\generated\cs2\colori\csharp2\src\ColorDefaultsProxy.cs",226,"GetImageSmoothing");
			// Boolean result read from the reply before Free.
			System.Boolean result = Ixvera.Proglibs.Ipc2.BoolMarshaller.Decode(reply.Reader,mConnectionHandler);
			mConnectionHandler.Free(reply);
			System.GC.KeepAlive(this);
			return result;



		}

		// method 8
		public Ixvera.IFace.Printqualitysettings.ImageMoireReduction GetImageMoireReduction()
		{
			// Header-only request whose result is an enum value rather than a primitive.
			int sizeOfRequest = 9;
			Ixvera.Proglibs.Ipc2.ByteStream byteStream = mConnectionHandler.Allocate(sizeOfRequest);
			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStream.Writer,StubId,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.ByteMarshaller.Encode(byteStream.Writer,mModuleId,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStream.Writer,(int)FunctionID.COLORDEFAULTS_GET_IMAGE_MOIRE_REDUCTION,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.ByteStream reply = mConnectionHandler.Send(byteStream,true);
			Ixvera.Proglibs.Dus.Dus.Assert(reply!=null,"The connection was lost unexpectedly during method call but 'ColorDefaults.GetImageMoireReduction' has a return value or out params!","DUS",@"C:\agent01\_work\5\b\Release_Win32\interfaces\InterMediates\colori.ifcodegen\generated\cs2\colori\csharp2\src\ColorDefaultsProxy.cs",245,"GetImageMoireReduction");
			// ImageMoireReduction has its own marshaller, so the enum's wire form is decided there
			// and not in this proxy.
			Ixvera.IFace.Printqualitysettings.ImageMoireReduction result = Ixvera.IFace.Printqualitysettings.ImageMoireReductionMarshaller.Decode(reply.Reader,mConnectionHandler);
			mConnectionHandler.Free(reply);
			System.GC.KeepAlive(this);
			return result;



		}

		// method 9
		public bool GetPDFOverprint()
		{
			// Header-only request for a boolean setting.
			int sizeOfRequest = 9;
			Ixvera.Proglibs.Ipc2.ByteStream byteStream = mConnectionHandler.Allocate(sizeOfRequest);
			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStream.Writer,StubId,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.ByteMarshaller.Encode(byteStream.Writer,mModuleId,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStream.Writer,(int)FunctionID.COLORDEFAULTS_GET_PDF_OVERPRINT,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.ByteStream reply = mConnectionHandler.Send(byteStream,true);
			Ixvera.Proglibs.Dus.Dus.Assert(reply!=null,"The connection was lost unexpectedly during method call but 'ColorDefaults.GetPDFOverprint' has a return value or out params!","DUS",@"C:\agent01\_work\5\b\Release_Win32\interfaces\InterMediates\colori.ifcodegen\generated\cs2\colori\csharp2\src\ColorDefaultsProxy.cs",264,"GetPDFOverprint");
			// Read with BoolMarshaller, then the reply buffer is freed.
			System.Boolean result = Ixvera.Proglibs.Ipc2.BoolMarshaller.Decode(reply.Reader,mConnectionHandler);
			mConnectionHandler.Free(reply);
			System.GC.KeepAlive(this);
			return result;



		}

		// method 10
		public bool GetSpotcolorMatching()
		{
			// Same boolean getter pattern. No argument is sent.
			int sizeOfRequest = 9;
			Ixvera.Proglibs.Ipc2.ByteStream byteStream = mConnectionHandler.Allocate(sizeOfRequest);
			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStream.Writer,StubId,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.ByteMarshaller.Encode(byteStream.Writer,mModuleId,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStream.Writer,(int)FunctionID.COLORDEFAULTS_GET_SPOTCOLOR_MATCHING,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.ByteStream reply = mConnectionHandler.Send(byteStream,true);
			Ixvera.Proglibs.Dus.Dus.Assert(reply!=null,"The connection was lost unexpectedly during method call but 'ColorDefaults.GetSpotcolorMatching' has a return value or out params!","DUS",@"C:\agent01\_work\5\b\Release_Win32\interfaces\InterMediates\colori.ifcodegen\generated\cs2\colori\csharp2\src\ColorDefaultsProxy.cs",283,"GetSpotcolorMatching");
			// The flag is decoded before the reply is freed.
			System.Boolean result = Ixvera.Proglibs.Ipc2.BoolMarshaller.Decode(reply.Reader,mConnectionHandler);
			mConnectionHandler.Free(reply);
			System.GC.KeepAlive(this);
			return result;



		}

		// method 11
		public string GetDefaultCMSet()
		{
			// Header-only request. Its string result is the value that SetDefaultCMSet sends.
			int sizeOfRequest = 9;
			Ixvera.Proglibs.Ipc2.ByteStream byteStream = mConnectionHandler.Allocate(sizeOfRequest);
			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStream.Writer,StubId,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.ByteMarshaller.Encode(byteStream.Writer,mModuleId,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStream.Writer,(int)FunctionID.COLORDEFAULTS_GET_DEFAULT_CM_SET,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.ByteStream reply = mConnectionHandler.Send(byteStream,true);
			Ixvera.Proglibs.Dus.Dus.Assert(reply!=null,"The connection was lost unexpectedly during method call but 'ColorDefaults.GetDefaultCMSet' has a return value or out params!","DUS",@"C:\agent01\_work\5\b\Release_Win32\interfaces\InterMediates\colori.ifcodegen\generated\cs2\colori\csharp2\src\ColorDefaultsProxy.cs",302,"GetDefaultCMSet");
			// String decoded from the reply, then the reply buffer is returned.
			System.String result = Ixvera.Proglibs.Ipc2.StringMarshaller.Decode(reply.Reader,mConnectionHandler);
			mConnectionHandler.Free(reply);
			System.GC.KeepAlive(this);
			return result;



		}

		// method 12
		public void SetDefaultCMSet(string name)
		{
			// Starts from the 9-byte header and adds the encoded size of the string below. If
			// SizeOf reports 12 for name, the buffer is 21 bytes.
			int sizeOfRequest = 9;
			// Sizing happens before Allocate because the buffer is requested at its final size.
			// SizeOf and Encode must agree for the string to fit.
			sizeOfRequest+=Ixvera.Proglibs.Ipc2.StringMarshaller.SizeOf(name);
			Ixvera.Proglibs.Ipc2.ByteStream byteStream = mConnectionHandler.Allocate(sizeOfRequest);
			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStream.Writer,StubId,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.ByteMarshaller.Encode(byteStream.Writer,mModuleId,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStream.Writer,(int)FunctionID.COLORDEFAULTS_SET_DEFAULT_CM_SET,mConnectionHandler);
			// The argument goes after the three header fields, matching the order the size was
			// computed in.
			Ixvera.Proglibs.Ipc2.StringMarshaller.Encode(byteStream.Writer,name,mConnectionHandler);
			// Nothing is decoded from this reply, so unlike the getters there is no reply assert
			// before freeing it.
			Ixvera.Proglibs.Ipc2.ByteStream reply = mConnectionHandler.Send(byteStream,true);
			mConnectionHandler.Free(reply);
			// Keeps the proxy alive until the call has finished, as in the getters.
			System.GC.KeepAlive(this);

		}

		// method 13
		public string GetDefaultColorMode()
		{
			// Header-only request with a string result.
			int sizeOfRequest = 9;
			Ixvera.Proglibs.Ipc2.ByteStream byteStream = mConnectionHandler.Allocate(sizeOfRequest);
			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStream.Writer,StubId,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.ByteMarshaller.Encode(byteStream.Writer,mModuleId,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStream.Writer,(int)FunctionID.COLORDEFAULTS_GET_DEFAULT_COLOR_MODE,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.ByteStream reply = mConnectionHandler.Send(byteStream,true);
			Ixvera.Proglibs.Dus.Dus.Assert(reply!=null,"The connection was lost unexpectedly during method call but 'ColorDefaults.GetDefaultColorMode' has a return value or out params!","DUS",@"C:\agent01\_work\5\b\Release_Win32\interfaces\InterMediates\colori.ifcodegen\generated\cs2\colori\csharp2\src\ColorDefaultsProxy.cs",339,"GetDefaultColorMode");
			// String decoded before the reply buffer is freed.
			System.String result = Ixvera.Proglibs.Ipc2.StringMarshaller.Decode(reply.Reader,mConnectionHandler);
			mConnectionHandler.Free(reply);
			System.GC.KeepAlive(this);
			return result;



		}

		// method 14
		public bool GetPdfOutputIntent()
		{
			// Header-only request. The result is a boolean despite the name.
			int sizeOfRequest = 9;
			Ixvera.Proglibs.Ipc2.ByteStream byteStream = mConnectionHandler.Allocate(sizeOfRequest);
			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStream.Writer,StubId,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.ByteMarshaller.Encode(byteStream.Writer,mModuleId,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStream.Writer,(int)FunctionID.COLORDEFAULTS_GET_PDF_OUTPUT_INTENT,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.ByteStream reply = mConnectionHandler.Send(byteStream,true);
			Ixvera.Proglibs.Dus.Dus.Assert(reply!=null,"The connection was lost unexpectedly during method call but 'ColorDefaults.GetPdfOutputIntent' has a return value or out params!","DUS",@"C:\agent01\_work\5\b\Release_Win32\interfaces\InterMediates\colori.ifcodegen\generated\cs2\colori\csharp2\src\ColorDefaultsProxy.cs",358,"GetPdfOutputIntent");
			// Decoded with BoolMarshaller.
			System.Boolean result = Ixvera.Proglibs.Ipc2.BoolMarshaller.Decode(reply.Reader,mConnectionHandler);
			mConnectionHandler.Free(reply);
			System.GC.KeepAlive(this);
			return result;



		}

		// method 15
		public Ixvera.IFace.Printqualitysettings.OverruleEmbeddedProfileIntent GetOverruleRGB()
		{
			// Header-only request. The enum result comes from the printqualitysettings
			// marshallers.
			int sizeOfRequest = 9;
			Ixvera.Proglibs.Ipc2.ByteStream byteStream = mConnectionHandler.Allocate(sizeOfRequest);
			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStream.Writer,StubId,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.ByteMarshaller.Encode(byteStream.Writer,mModuleId,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStream.Writer,(int)FunctionID.COLORDEFAULTS_GET_OVERRULE_RGB,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.ByteStream reply = mConnectionHandler.Send(byteStream,true);
			Ixvera.Proglibs.Dus.Dus.Assert(reply!=null,"The connection was lost unexpectedly during method call but 'ColorDefaults.GetOverruleRGB' has a return value or out params!","DUS",@"C:\agent01\_work\5\b\Release_Win32\interfaces\InterMediates\colori.ifcodegen\generated\cs2\colori\csharp2\src\ColorDefaultsProxy.cs",377,"GetOverruleRGB");
			// Decoded with the OverruleEmbeddedProfileIntent marshaller, which GetOverruleCMYK
			// also uses.
			Ixvera.IFace.Printqualitysettings.OverruleEmbeddedProfileIntent result = Ixvera.IFace.Printqualitysettings.OverruleEmbeddedProfileIntentMarshaller.Decode(reply.Reader,mConnectionHandler);
			mConnectionHandler.Free(reply);
			System.GC.KeepAlive(this);
			return result;



		}

		// method 16
		public Ixvera.IFace.Printqualitysettings.OverruleEmbeddedProfileIntent GetOverruleCMYK()
		{
			// Same request shape as GetOverruleRGB with a different function id.
			int sizeOfRequest = 9;
			Ixvera.Proglibs.Ipc2.ByteStream byteStream = mConnectionHandler.Allocate(sizeOfRequest);
			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStream.Writer,StubId,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.ByteMarshaller.Encode(byteStream.Writer,mModuleId,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStream.Writer,(int)FunctionID.COLORDEFAULTS_GET_OVERRULE_CMYK,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.ByteStream reply = mConnectionHandler.Send(byteStream,true);
			Ixvera.Proglibs.Dus.Dus.Assert(reply!=null,"The connection was lost unexpectedly during method call but 'ColorDefaults.GetOverruleCMYK' has a return value or out params!","DUS",@"C:\agent01\_work\5\b\Release_Win32\interfaces\InterMediates\colori.ifcodegen\generated\cs2\colori\csharp2\src\ColorDefaultsProxy.cs",396,"GetOverruleCMYK");
			// Same enum marshaller as the RGB variant.
			Ixvera.IFace.Printqualitysettings.OverruleEmbeddedProfileIntent result = Ixvera.IFace.Printqualitysettings.OverruleEmbeddedProfileIntentMarshaller.Decode(reply.Reader,mConnectionHandler);
			mConnectionHandler.Free(reply);
			System.GC.KeepAlive(this);
			return result;



		}

		// method 17
		public string GetHalftoneForImages()
		{
			// Header-only request returning a string.
			int sizeOfRequest = 9;
			Ixvera.Proglibs.Ipc2.ByteStream byteStream = mConnectionHandler.Allocate(sizeOfRequest);
			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStream.Writer,StubId,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.ByteMarshaller.Encode(byteStream.Writer,mModuleId,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStream.Writer,(int)FunctionID.COLORDEFAULTS_GET_HALFTONE_FOR_IMAGES,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.ByteStream reply = mConnectionHandler.Send(byteStream,true);
			Ixvera.Proglibs.Dus.Dus.Assert(reply!=null,"The connection was lost unexpectedly during method call but 'ColorDefaults.GetHalftoneForImages' has a return value or out params!","DUS",@"C:\agent01\_work\5\b\Release_Win32\interfaces\InterMediates\colori.ifcodegen\generated\cs2\colori\csharp2\src\ColorDefaultsProxy.cs",415,"GetHalftoneForImages");
			// String read from the reply, then the buffer is freed.
			System.String result = Ixvera.Proglibs.Ipc2.StringMarshaller.Decode(reply.Reader,mConnectionHandler);
			mConnectionHandler.Free(reply);
			System.GC.KeepAlive(this);
			return result;



		}

		// method 18
		public string GetHalftoneForText()
		{
			// Same string getter pattern as GetHalftoneForImages.
			int sizeOfRequest = 9;
			Ixvera.Proglibs.Ipc2.ByteStream byteStream = mConnectionHandler.Allocate(sizeOfRequest);
			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStream.Writer,StubId,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.ByteMarshaller.Encode(byteStream.Writer,mModuleId,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStream.Writer,(int)FunctionID.COLORDEFAULTS_GET_HALFTONE_FOR_TEXT,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.ByteStream reply = mConnectionHandler.Send(byteStream,true);
			Ixvera.Proglibs.Dus.Dus.Assert(reply!=null,"The connection was lost unexpectedly during method call but 'ColorDefaults.GetHalftoneForText' has a return value or out params!","DUS",@"C:\agent01\_work\5\b\Release_Win32\interfaces\InterMediates\colori.ifcodegen\generated\cs2\colori\csharp2\src\ColorDefaultsProxy.cs",434,"GetHalftoneForText");
			// Decoded before Free, like every result in this class.
			System.String result = Ixvera.Proglibs.Ipc2.StringMarshaller.Decode(reply.Reader,mConnectionHandler);
			mConnectionHandler.Free(reply);
			System.GC.KeepAlive(this);
			return result;



		}

		// method 19
		public string GetHalftoneForGraphics()
		{
			// Header-only request with a string result.
			int sizeOfRequest = 9;
			Ixvera.Proglibs.Ipc2.ByteStream byteStream = mConnectionHandler.Allocate(sizeOfRequest);
			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStream.Writer,StubId,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.ByteMarshaller.Encode(byteStream.Writer,mModuleId,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStream.Writer,(int)FunctionID.COLORDEFAULTS_GET_HALFTONE_FOR_GRAPHICS,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.ByteStream reply = mConnectionHandler.Send(byteStream,true);
			Ixvera.Proglibs.Dus.Dus.Assert(reply!=null,"The connection was lost unexpectedly during method call but 'ColorDefaults.GetHalftoneForGraphics' has a return value or out params!","DUS",@"C:\agent01\_work\5\b\Release_Win32\interfaces\InterMediates\colori.ifcodegen\generated\cs2\colori\csharp2\src\ColorDefaultsProxy.cs",453,"GetHalftoneForGraphics");
			// String decoded, then the reply buffer is released.
			System.String result = Ixvera.Proglibs.Ipc2.StringMarshaller.Decode(reply.Reader,mConnectionHandler);
			mConnectionHandler.Free(reply);
			System.GC.KeepAlive(this);
			return result;



		}

		// method 20
		public string GetHalftoneForGraphicsAndImages()
		{
			// Header-only request. Only the function id separates it from the other halftone
			// getters.
			int sizeOfRequest = 9;
			Ixvera.Proglibs.Ipc2.ByteStream byteStream = mConnectionHandler.Allocate(sizeOfRequest);
			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStream.Writer,StubId,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.ByteMarshaller.Encode(byteStream.Writer,mModuleId,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStream.Writer,(int)FunctionID.COLORDEFAULTS_GET_HALFTONE_FOR_GRAPHICS_AND_IMAGES,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.ByteStream reply = mConnectionHandler.Send(byteStream,true);
			Ixvera.Proglibs.Dus.Dus.Assert(reply!=null,"The connection was lost unexpectedly during method call but 'ColorDefaults.GetHalftoneForGraphicsAndImages' has a return value or out params!","DUS",@"C:\agent01\_work\5\b\Release_Win32\interfaces\InterMediates\colori.ifcodegen\generated\cs2\colori\csharp2\src\ColorDefaultsProxy.cs",472,"GetHalftoneForGraphicsAndImages");
			// String decoded before the buffer is freed.
			System.String result = Ixvera.Proglibs.Ipc2.StringMarshaller.Decode(reply.Reader,mConnectionHandler);
			mConnectionHandler.Free(reply);
			System.GC.KeepAlive(this);
			return result;



		}

		// method 21
		public MaximumCoveragePriority GetMaximumCoveragePriority()
		{
			// Header-only request. The result type is named without a namespace, so it resolves
			// from this namespace or the using directives above.
			int sizeOfRequest = 9;
			Ixvera.Proglibs.Ipc2.ByteStream byteStream = mConnectionHandler.Allocate(sizeOfRequest);
			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStream.Writer,StubId,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.ByteMarshaller.Encode(byteStream.Writer,mModuleId,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStream.Writer,(int)FunctionID.COLORDEFAULTS_GET_MAXIMUM_COVERAGE_PRIORITY,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.ByteStream reply = mConnectionHandler.Send(byteStream,true);
			Ixvera.Proglibs.Dus.Dus.Assert(reply!=null,"The connection was lost unexpectedly during method call but 'ColorDefaults.GetMaximumCoveragePriority' has a return value or out params!","DUS",@"C:\agent01\_work\5\b\Release_Win32\interfaces\InterMediates\colori.ifcodegen\generated\cs2\colori\csharp2\src\ColorDefaultsProxy.cs",491,"GetMaximumCoveragePriority");
			// MaximumCoveragePriority is read by its own marshaller, resolved the same way as the
			// type.
			MaximumCoveragePriority result = MaximumCoveragePriorityMarshaller.Decode(reply.Reader,mConnectionHandler);
			mConnectionHandler.Free(reply);
			System.GC.KeepAlive(this);
			return result;



		}

		// method 22
		public Ixvera.IFace.Printqualitysettings.ForceBlackOverprint GetForceBlackOverprint()
		{
			// Header-only request returning an enum from printqualitysettings.
			int sizeOfRequest = 9;
			Ixvera.Proglibs.Ipc2.ByteStream byteStream = mConnectionHandler.Allocate(sizeOfRequest);
			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStream.Writer,StubId,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.ByteMarshaller.Encode(byteStream.Writer,mModuleId,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStream.Writer,(int)FunctionID.COLORDEFAULTS_GET_FORCE_BLACK_OVERPRINT,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.ByteStream reply = mConnectionHandler.Send(byteStream,true);
			Ixvera.Proglibs.Dus.Dus.Assert(reply!=null,"The connection was lost unexpectedly during method call but 'ColorDefaults.GetForceBlackOverprint' has a return value or out params!","DUS",@"C:\agent01\_work\5\b\Release_Win32\interfaces\InterMediates\colori.ifcodegen\generated\cs2\colori\csharp2\src\ColorDefaultsProxy.cs",510,"GetForceBlackOverprint");
			// Decoded with the ForceBlackOverprint marshaller.
			Ixvera.IFace.Printqualitysettings.ForceBlackOverprint result = Ixvera.IFace.Printqualitysettings.ForceBlackOverprintMarshaller.Decode(reply.Reader,mConnectionHandler);
			mConnectionHandler.Free(reply);
			System.GC.KeepAlive(this);
			return result;



		}

		// method 23
		public Ixvera.IFace.Printqualitysettings.BlackpointCompensation GetBlackpointCompensationType()
		{
			// Header-only request. The last getter follows the same sequence as the first.
			int sizeOfRequest = 9;
			Ixvera.Proglibs.Ipc2.ByteStream byteStream = mConnectionHandler.Allocate(sizeOfRequest);
			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStream.Writer,StubId,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.ByteMarshaller.Encode(byteStream.Writer,mModuleId,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStream.Writer,(int)FunctionID.COLORDEFAULTS_GET_BLACKPOINT_COMPENSATION_TYPE,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.ByteStream reply = mConnectionHandler.Send(byteStream,true);
			Ixvera.Proglibs.Dus.Dus.Assert(reply!=null,"The connection was lost unexpectedly during method call but 'ColorDefaults.GetBlackpointCompensationType' has a return value or out params!","DUS",@"C:\agent01\_work\5\b\Release_Win32\interfaces\InterMediates\colori.ifcodegen\generated\cs2\colori\csharp2\src\ColorDefaultsProxy.cs",529,"GetBlackpointCompensationType");
			// Decoded with the BlackpointCompensation marshaller, then the reply is freed.
			Ixvera.IFace.Printqualitysettings.BlackpointCompensation result = Ixvera.IFace.Printqualitysettings.BlackpointCompensationMarshaller.Decode(reply.Reader,mConnectionHandler);
			mConnectionHandler.Free(reply);
			System.GC.KeepAlive(this);
			return result;



		}

		// method 24
		public void Subscribe(IColorDefaultsListener listener)
		{
			// Header plus the encoded listener. Its size is computed first so the buffer is
			// allocated at its final size, as in SetDefaultCMSet.
			int sizeOfRequest = 9;
			sizeOfRequest+=ColorDefaultsListenerMarshaller.SizeOf(listener);
			Ixvera.Proglibs.Ipc2.ByteStream byteStream = mConnectionHandler.Allocate(sizeOfRequest);
			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStream.Writer,StubId,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.ByteMarshaller.Encode(byteStream.Writer,mModuleId,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStream.Writer,(int)FunctionID.COLORDEFAULTS_SUBSCRIBE,mConnectionHandler);
			// This and the same call in Unsubscribe are the only places mBrokers is used. The
			// listener is encoded with both the connection handler and the brokers.
			ColorDefaultsListenerMarshaller.Encode(byteStream.Writer,listener,mConnectionHandler,mBrokers);
			Ixvera.Proglibs.Ipc2.ByteStream reply = mConnectionHandler.Send(byteStream,true);
			mConnectionHandler.Free(reply);
			// Keeps the listener reachable until the peer has replied, so it cannot be collected
			// while the request that refers to it is in transit.
			System.GC.KeepAlive(listener);
			System.GC.KeepAlive(this);

		}

		// method 25
		public void Unsubscribe(IColorDefaultsListener listener)
		{
			// Same sizing as Subscribe: the 9-byte header plus the listener's encoded size.
			int sizeOfRequest = 9;
			sizeOfRequest+=ColorDefaultsListenerMarshaller.SizeOf(listener);
			Ixvera.Proglibs.Ipc2.ByteStream byteStream = mConnectionHandler.Allocate(sizeOfRequest);
			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStream.Writer,StubId,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.ByteMarshaller.Encode(byteStream.Writer,mModuleId,mConnectionHandler);
			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(byteStream.Writer,(int)FunctionID.COLORDEFAULTS_UNSUBSCRIBE,mConnectionHandler);
			// The listener is encoded exactly as in Subscribe, with the same handler and brokers.
			ColorDefaultsListenerMarshaller.Encode(byteStream.Writer,listener,mConnectionHandler,mBrokers);
			Ixvera.Proglibs.Ipc2.ByteStream reply = mConnectionHandler.Send(byteStream,true);
			mConnectionHandler.Free(reply);
			// Both the listener and the proxy stay reachable until the reply has been freed.
			System.GC.KeepAlive(listener);
			System.GC.KeepAlive(this);

		}
	}
}
