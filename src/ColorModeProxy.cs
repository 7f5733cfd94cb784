using System;
using Ixvera.Proglibs.Ipc2;
using Ixvera.Proglibs.Dus;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// Interface proxy for ColorMode.
    /// </summary>
    internal class ColorModeProxy : IColorMode, IProxy
    {
        /// <summary>
        /// This id addresses the object on the stub side. It is the first field of every message
        /// this proxy sends.
        /// </summary>
        public int StubId { get; }

        private bool mDisposed;

        /// <summary>
        /// Starts at 1 for the reference that created this proxy. It is only changed by
        /// IncreaseReferenceCount and is sent in full on release.
        /// </summary>
        private int mReferenceCount = 1;

        private ConnectionHandler mConnectionHandler;

        private readonly IInterfaceBrokers mBrokers;
        /// <summary>
        /// This is resolved once per proxy from the "colori" name and written as a single byte
        /// after the stub id in every message header.
        /// </summary>
        private Byte mModuleId;

        /// <param name="stubId">Corresponding ID for this proxy on the stub side.</param>
        /// <param name="connectionHandler">Reference to the connection handler that originated this proxy.</param>
        /// <param name="brokers">The object that manages serialization and deserialization of compound data types.</param>
        internal ColorModeProxy(int stubId, ConnectionHandler connectionHandler, IInterfaceBrokers brokers)
        {
            this.StubId = stubId;
            this.mConnectionHandler = connectionHandler;
            this.mBrokers = brokers;
            // The module id lookup happens here, so the connection handler must already know the
            // "colori" module when a proxy is created.
            this.mModuleId = this.mConnectionHandler.GetModuleId("colori");
        }

        /// <summary>
        /// Destructor invoked by garbage collector.
        /// </summary>
        ~ColorModeProxy()
        {
            // A finalizer must not let an exception escape, because that would end the process.
            // Any failure during release is therefore swallowed.
            try
            {
                // This skips the release if ReleaseReferences was already called explicitly. That
                // prevents a second release message with the same count.
                if (!mDisposed)
                {
                    // Run on the thread pool, so the finalizer thread never waits for the peer's reply.
                    System.Threading.Tasks.Task.Run(this.ReleaseReferences);
                }
            }
            // This can happen on program exit; a release that fails because ConnectionHandler has already been destructed fails in its task.
            catch (System.Exception) { }
        }

        /// <summary>
        /// Releases all references of this object on the stub side.
        /// </summary>
        /// <remarks>
        /// If the last reference is released, the stub object (also the reference of the stub object) is removed automatically.
        /// </remarks>
        public void ReleaseReferences()
        {
            // The flag is set before anything is sent, so if the release message throws, the
            // finalizer will not try to send the release a second time for this proxy.
            lock (this)
            {
                if (mDisposed) return;
                mDisposed = true;
            }
            // The proxy is unregistered locally whether or not the release reached the stub, so a
            // lost connection never leaves a stale entry for this stub id.
            // Before the count is read: the handler raises a reused proxy's count under its own lock,
            // which RemoveProxy takes, so no reference joins the count after it is sent.
            mConnectionHandler.RemoveProxy(this.StubId);

            // Only send release message if connection is still valid
            if (mConnectionHandler.IsConnected)
            {
                // 13 bytes is the 9-byte header (4 stub id + 1 module id + 4 message code) plus 4
                // for the reference count written below.
                ByteStream stream = mConnectionHandler.Allocate(13);
                IntMarshaller.Encode(stream.Writer, StubId, mConnectionHandler);
                ByteMarshaller.Encode(stream.Writer, mModuleId, mConnectionHandler);
                // Message code 175 sits just below this interface's method codes (176 to 215), so
                // it must stay distinct from them and match what the stub side expects.
                IntMarshaller.Encode(stream.Writer, (int)FunctionID.COLORMODE__REMOVE_REF, mConnectionHandler); // messageCode for proxy release
                // The whole local count goes in one message, so every IncreaseReferenceCount call
                // is paid back by this single release. Example: the constructor count of 1 plus
                // two increments sends 3.
                IntMarshaller.Encode(stream.Writer, mReferenceCount, mConnectionHandler);

                // The release is sent with the same flag the methods use, and its reply carries
                // nothing, so it is freed straight away.
                ByteStream returnStream = mConnectionHandler.Send(stream, true);
                mConnectionHandler.Free(returnStream);
            }
        }

        /// <summary>
        /// Increments the reference count of this object each time the connection handler hands this proxy out again, as the stub side counts it.
        /// </summary>
        /// <remarks>
        /// However often IncreaseReferenceCount() was invoked, one call of ReleaseReferences() releases them all on the stub side; later calls do nothing.
        /// </remarks>
        public void IncreaseReferenceCount()
        {
            // Increments are serialised on the proxy instance so that concurrent callers do not
            // lose counts.
            lock (this)
            {
                this.mReferenceCount++;
            }
        }

        /// <summary>
        /// The getters send only the 9-byte header: stub id (4), module id (1) and message code
        /// (4). There are no arguments. Codes run from 176 to 195 in interface order.
        /// </summary>
        public String GetDescription()
        {
            // Allocate send stream
            Int32 sendStreamSize = 0;
            // A header-only request is always 9 bytes, matching the three fields written below.
            sendStreamSize += 9;
            ByteStream __sendStream = mConnectionHandler.Allocate(sendStreamSize);
            // Write header
            IntMarshaller.Encode(__sendStream.Writer, StubId, this.mConnectionHandler);
            ByteMarshaller.Encode(__sendStream.Writer, mModuleId, mConnectionHandler);
            // Each message code must match the stub's dispatch table. Setters use the matching
            // getter code plus 20. For example, description is 176 to get and 196 to set.
            IntMarshaller.Encode(__sendStream.Writer, (int)FunctionID.COLORMODE_GET_DESCRIPTION, this.mConnectionHandler);

            // ColorMode.GetDescription has a return value and/or out params so unreliable remote function calls are not supported!
            ByteStream __returnStream = mConnectionHandler.Send(__sendStream, true);
            // A null reply means the connection dropped mid-call. A value cannot be produced then,
            // so the assert message names the method that failed.
            Dus.Assert(__returnStream != null, "The connection was lost unexpectedly during method call but 'ColorMode.GetDescription' has a return value or out params!");

            // Unmarshal return value
            string __returnValue = StringMarshaller.Decode(__returnStream.Reader, this.mConnectionHandler);
            // Free return stream
            mConnectionHandler.Free(__returnStream);

            // Ensure this object is referenced until the result was delivered.
            GC.KeepAlive(this);

            // The result has already been decoded from the reply stream, so it stays valid after
            // the stream is freed.
            return __returnValue;
        }

        /// <summary>
        /// This returns the enum decoded by its own marshaller. The stub must encode it with the
        /// same marshaller layout.
        /// </summary>
        public Ixvera.IFace.Printqualitysettings.ForceBlackOverprint GetForceBlackOverprint()
        {
            // Allocate send stream
            Int32 sendStreamSize = 0;
            sendStreamSize += 9;
            ByteStream __sendStream = mConnectionHandler.Allocate(sendStreamSize);
            // Write header
            IntMarshaller.Encode(__sendStream.Writer, StubId, this.mConnectionHandler);
            ByteMarshaller.Encode(__sendStream.Writer, mModuleId, mConnectionHandler);
            // Code 177 pairs with SetForceBlackOverprint at 197.
            IntMarshaller.Encode(__sendStream.Writer, (int)FunctionID.COLORMODE_GET_FORCE_BLACK_OVERPRINT, this.mConnectionHandler);

            // ColorMode.GetForceBlackOverprint has a return value and/or out params so unreliable remote function calls are not supported!
            ByteStream __returnStream = mConnectionHandler.Send(__sendStream, true);
            Dus.Assert(__returnStream != null, "The connection was lost unexpectedly during method call but 'ColorMode.GetForceBlackOverprint' has a return value or out params!");

            // Unmarshal return value
            Ixvera.IFace.Printqualitysettings.ForceBlackOverprint __returnValue = Ixvera.IFace.Printqualitysettings.ForceBlackOverprintMarshaller.Decode(__returnStream.Reader, this.mConnectionHandler);
            // Free return stream
            mConnectionHandler.Free(__returnStream);

            // Ensure this object is referenced until the result was delivered.
            GC.KeepAlive(this);

            return __returnValue;
        }

        /// <summary>
        /// The value is returned as the BlackpointCompensation enum, and its setter uses code 198.
        /// </summary>
        public Ixvera.IFace.Printqualitysettings.BlackpointCompensation GetBlackpointCompensationType()
        {
            // Allocate send stream
            Int32 sendStreamSize = 0;
            sendStreamSize += 9;
            ByteStream __sendStream = mConnectionHandler.Allocate(sendStreamSize);
            // Write header
            IntMarshaller.Encode(__sendStream.Writer, StubId, this.mConnectionHandler);
            ByteMarshaller.Encode(__sendStream.Writer, mModuleId, mConnectionHandler);
            // Code 178 pairs with SetBlackpointCompensationType at 198.
            IntMarshaller.Encode(__sendStream.Writer, (int)FunctionID.COLORMODE_GET_BLACKPOINT_COMPENSATION_TYPE, this.mConnectionHandler);

            // ColorMode.GetBlackpointCompensationType has a return value and/or out params so unreliable remote function calls are not supported!
            ByteStream __returnStream = mConnectionHandler.Send(__sendStream, true);
            Dus.Assert(__returnStream != null, "The connection was lost unexpectedly during method call but 'ColorMode.GetBlackpointCompensationType' has a return value or out params!");

            // Unmarshal return value
            Ixvera.IFace.Printqualitysettings.BlackpointCompensation __returnValue = Ixvera.IFace.Printqualitysettings.BlackpointCompensationMarshaller.Decode(__returnStream.Reader, this.mConnectionHandler);
            // Free return stream
            mConnectionHandler.Free(__returnStream);

            // Ensure this object is referenced until the result was delivered.
            GC.KeepAlive(this);

            return __returnValue;
        }

        /// <summary>
        /// Boolean getters decode with BoolMarshaller. The stub must reply with the same encoding.
        /// </summary>
        public Boolean GetBlackAndWhite()
        {
            // Allocate send stream
            Int32 sendStreamSize = 0;
            sendStreamSize += 9;
            ByteStream __sendStream = mConnectionHandler.Allocate(sendStreamSize);
            // Write header
            IntMarshaller.Encode(__sendStream.Writer, StubId, this.mConnectionHandler);
            ByteMarshaller.Encode(__sendStream.Writer, mModuleId, mConnectionHandler);
            // Code 179 pairs with SetBlackAndWhite at 199.
            IntMarshaller.Encode(__sendStream.Writer, (int)FunctionID.COLORMODE_GET_BLACK_AND_WHITE, this.mConnectionHandler);

            // ColorMode.GetBlackAndWhite has a return value and/or out params so unreliable remote function calls are not supported!
            ByteStream __returnStream = mConnectionHandler.Send(__sendStream, true);
            Dus.Assert(__returnStream != null, "The connection was lost unexpectedly during method call but 'ColorMode.GetBlackAndWhite' has a return value or out params!");

            // Unmarshal return value
            bool __returnValue = BoolMarshaller.Decode(__returnStream.Reader, this.mConnectionHandler);
            // Free return stream
            mConnectionHandler.Free(__returnStream);

            // Ensure this object is referenced until the result was delivered.
            GC.KeepAlive(this);

            return __returnValue;
        }

        public Boolean GetBlackPreservation()
        {
            // Allocate send stream
            Int32 sendStreamSize = 0;
            sendStreamSize += 9;
            ByteStream __sendStream = mConnectionHandler.Allocate(sendStreamSize);
            // Write header
            IntMarshaller.Encode(__sendStream.Writer, StubId, this.mConnectionHandler);
            ByteMarshaller.Encode(__sendStream.Writer, mModuleId, mConnectionHandler);
            // Code 180 pairs with SetBlackPreservation at 200.
            IntMarshaller.Encode(__sendStream.Writer, (int)FunctionID.COLORMODE_GET_BLACK_PRESERVATION, this.mConnectionHandler);

            // ColorMode.GetBlackPreservation has a return value and/or out params so unreliable remote function calls are not supported!
            ByteStream __returnStream = mConnectionHandler.Send(__sendStream, true);
            Dus.Assert(__returnStream != null, "The connection was lost unexpectedly during method call but 'ColorMode.GetBlackPreservation' has a return value or out params!");

            // Unmarshal return value
            bool __returnValue = BoolMarshaller.Decode(__returnStream.Reader, this.mConnectionHandler);
            // Free return stream
            mConnectionHandler.Free(__returnStream);

            // Ensure this object is referenced until the result was delivered.
            GC.KeepAlive(this);

            return __returnValue;
        }

        public Boolean GetCMYKSaturationIntentICCComplient()
        {
            // Allocate send stream
            Int32 sendStreamSize = 0;
            sendStreamSize += 9;
            ByteStream __sendStream = mConnectionHandler.Allocate(sendStreamSize);
            // Write header
            IntMarshaller.Encode(__sendStream.Writer, StubId, this.mConnectionHandler);
            ByteMarshaller.Encode(__sendStream.Writer, mModuleId, mConnectionHandler);
            // Code 181 pairs with SetCMYKSaturationIntentICCComplient at 201. The member name is
            // spelled as in the IColorMode interface.
            IntMarshaller.Encode(__sendStream.Writer, (int)FunctionID.COLORMODE_GET_CMYK_SATURATION_INTENT_ICC_COMPLIENT, this.mConnectionHandler);

            // ColorMode.GetCMYKSaturationIntentICCComplient has a return value and/or out params so unreliable remote function calls are not supported!
            ByteStream __returnStream = mConnectionHandler.Send(__sendStream, true);
            Dus.Assert(__returnStream != null, "The connection was lost unexpectedly during method call but 'ColorMode.GetCMYKSaturationIntentICCComplient' has a return value or out params!");

            // Unmarshal return value
            bool __returnValue = BoolMarshaller.Decode(__returnStream.Reader, this.mConnectionHandler);
            // Free return stream
            mConnectionHandler.Free(__returnStream);

            // Ensure this object is referenced until the result was delivered.
            GC.KeepAlive(this);

            return __returnValue;
        }

        /// <summary>
        /// This returns the RGB profile as a string. Its setter uses code 202.
        /// </summary>
        public String GetDeviceRGBProfile()
        {
            // Allocate send stream
            Int32 sendStreamSize = 0;
            sendStreamSize += 9;
            ByteStream __sendStream = mConnectionHandler.Allocate(sendStreamSize);
            // Write header
            IntMarshaller.Encode(__sendStream.Writer, StubId, this.mConnectionHandler);
            ByteMarshaller.Encode(__sendStream.Writer, mModuleId, mConnectionHandler);
            // Code 182 pairs with SetDeviceRGBProfile at 202.
            IntMarshaller.Encode(__sendStream.Writer, (int)FunctionID.COLORMODE_GET_DEVICE_RGB_PROFILE, this.mConnectionHandler);

            // ColorMode.GetDeviceRGBProfile has a return value and/or out params so unreliable remote function calls are not supported!
            ByteStream __returnStream = mConnectionHandler.Send(__sendStream, true);
            Dus.Assert(__returnStream != null, "The connection was lost unexpectedly during method call but 'ColorMode.GetDeviceRGBProfile' has a return value or out params!");

            // Unmarshal return value
            string __returnValue = StringMarshaller.Decode(__returnStream.Reader, this.mConnectionHandler);
            // Free return stream
            mConnectionHandler.Free(__returnStream);

            // Ensure this object is referenced until the result was delivered.
            GC.KeepAlive(this);

            return __returnValue;
        }

        public Ixvera.IFace.Printqualitysettings.RenderingIntent GetDeviceRGBIntent()
        {
            // Allocate send stream
            Int32 sendStreamSize = 0;
            sendStreamSize += 9;
            ByteStream __sendStream = mConnectionHandler.Allocate(sendStreamSize);
            // Write header
            IntMarshaller.Encode(__sendStream.Writer, StubId, this.mConnectionHandler);
            ByteMarshaller.Encode(__sendStream.Writer, mModuleId, mConnectionHandler);
            // Code 183 pairs with SetDeviceRGBIntent at 203.
            IntMarshaller.Encode(__sendStream.Writer, (int)FunctionID.COLORMODE_GET_DEVICE_RGB_INTENT, this.mConnectionHandler);

            // ColorMode.GetDeviceRGBIntent has a return value and/or out params so unreliable remote function calls are not supported!
            ByteStream __returnStream = mConnectionHandler.Send(__sendStream, true);
            Dus.Assert(__returnStream != null, "The connection was lost unexpectedly during method call but 'ColorMode.GetDeviceRGBIntent' has a return value or out params!");

            // Unmarshal return value
            Ixvera.IFace.Printqualitysettings.RenderingIntent __returnValue = Ixvera.IFace.Printqualitysettings.RenderingIntentMarshaller.Decode(__returnStream.Reader, this.mConnectionHandler);
            // Free return stream
            mConnectionHandler.Free(__returnStream);

            // Ensure this object is referenced until the result was delivered.
            GC.KeepAlive(this);

            return __returnValue;
        }

        public String GetDeviceCMYKProfile()
        {
            // Allocate send stream
            Int32 sendStreamSize = 0;
            sendStreamSize += 9;
            ByteStream __sendStream = mConnectionHandler.Allocate(sendStreamSize);
            // Write header
            IntMarshaller.Encode(__sendStream.Writer, StubId, this.mConnectionHandler);
            ByteMarshaller.Encode(__sendStream.Writer, mModuleId, mConnectionHandler);
            // Code 184 pairs with SetDeviceCMYKProfile at 204.
            IntMarshaller.Encode(__sendStream.Writer, (int)FunctionID.COLORMODE_GET_DEVICE_CMYK_PROFILE, this.mConnectionHandler);

            // ColorMode.GetDeviceCMYKProfile has a return value and/or out params so unreliable remote function calls are not supported!
            ByteStream __returnStream = mConnectionHandler.Send(__sendStream, true);
            Dus.Assert(__returnStream != null, "The connection was lost unexpectedly during method call but 'ColorMode.GetDeviceCMYKProfile' has a return value or out params!");

            // Unmarshal return value
            string __returnValue = StringMarshaller.Decode(__returnStream.Reader, this.mConnectionHandler);
            // Free return stream
            mConnectionHandler.Free(__returnStream);

            // Ensure this object is referenced until the result was delivered.
            GC.KeepAlive(this);

            return __returnValue;
        }

        public Ixvera.IFace.Printqualitysettings.RenderingIntent GetDeviceCMYKIntent()
        {
            // Allocate send stream
            Int32 sendStreamSize = 0;
            sendStreamSize += 9;
            ByteStream __sendStream = mConnectionHandler.Allocate(sendStreamSize);
            // Write header
            IntMarshaller.Encode(__sendStream.Writer, StubId, this.mConnectionHandler);
            ByteMarshaller.Encode(__sendStream.Writer, mModuleId, mConnectionHandler);
            // Code 185 pairs with SetDeviceCMYKIntent at 205.
            IntMarshaller.Encode(__sendStream.Writer, (int)FunctionID.COLORMODE_GET_DEVICE_CMYK_INTENT, this.mConnectionHandler);

            // ColorMode.GetDeviceCMYKIntent has a return value and/or out params so unreliable remote function calls are not supported!
            ByteStream __returnStream = mConnectionHandler.Send(__sendStream, true);
            Dus.Assert(__returnStream != null, "The connection was lost unexpectedly during method call but 'ColorMode.GetDeviceCMYKIntent' has a return value or out params!");

            // Unmarshal return value
            Ixvera.IFace.Printqualitysettings.RenderingIntent __returnValue = Ixvera.IFace.Printqualitysettings.RenderingIntentMarshaller.Decode(__returnStream.Reader, this.mConnectionHandler);
            // Free return stream
            mConnectionHandler.Free(__returnStream);

            // Ensure this object is referenced until the result was delivered.
            GC.KeepAlive(this);

            return __returnValue;
        }

        public Boolean GetSpotcolorMatching()
        {
            // Allocate send stream
            Int32 sendStreamSize = 0;
            sendStreamSize += 9;
            ByteStream __sendStream = mConnectionHandler.Allocate(sendStreamSize);
            // Write header
            IntMarshaller.Encode(__sendStream.Writer, StubId, this.mConnectionHandler);
            ByteMarshaller.Encode(__sendStream.Writer, mModuleId, mConnectionHandler);
            // Code 186 pairs with SetSpotcolorMatching at 206.
            IntMarshaller.Encode(__sendStream.Writer, (int)FunctionID.COLORMODE_GET_SPOTCOLOR_MATCHING, this.mConnectionHandler);

            // ColorMode.GetSpotcolorMatching has a return value and/or out params so unreliable remote function calls are not supported!
            ByteStream __returnStream = mConnectionHandler.Send(__sendStream, true);
            Dus.Assert(__returnStream != null, "The connection was lost unexpectedly during method call but 'ColorMode.GetSpotcolorMatching' has a return value or out params!");

            // Unmarshal return value
            bool __returnValue = BoolMarshaller.Decode(__returnStream.Reader, this.mConnectionHandler);
            // Free return stream
            mConnectionHandler.Free(__returnStream);

            // Ensure this object is referenced until the result was delivered.
            GC.KeepAlive(this);

            return __returnValue;
        }

        public Boolean GetPDFOverprint()
        {
            // Allocate send stream
            Int32 sendStreamSize = 0;
            sendStreamSize += 9;
            ByteStream __sendStream = mConnectionHandler.Allocate(sendStreamSize);
            // Write header
            IntMarshaller.Encode(__sendStream.Writer, StubId, this.mConnectionHandler);
            ByteMarshaller.Encode(__sendStream.Writer, mModuleId, mConnectionHandler);
            // Code 187 pairs with SetPDFOverprint at 207.
            IntMarshaller.Encode(__sendStream.Writer, (int)FunctionID.COLORMODE_GET_PDF_OVERPRINT, this.mConnectionHandler);

            // ColorMode.GetPDFOverprint has a return value and/or out params so unreliable remote function calls are not supported!
            ByteStream __returnStream = mConnectionHandler.Send(__sendStream, true);
            Dus.Assert(__returnStream != null, "The connection was lost unexpectedly during method call but 'ColorMode.GetPDFOverprint' has a return value or out params!");

            // Unmarshal return value
            bool __returnValue = BoolMarshaller.Decode(__returnStream.Reader, this.mConnectionHandler);
            // Free return stream
            mConnectionHandler.Free(__returnStream);

            // Ensure this object is referenced until the result was delivered.
            GC.KeepAlive(this);

            return __returnValue;
        }

        /// <summary>
        /// There are four halftone getters (images, text, graphics, graphics and images) on
        /// consecutive codes 188 to 191.
        /// </summary>
        public String GetHalftoneForImages()
        {
            // Allocate send stream
            Int32 sendStreamSize = 0;
            sendStreamSize += 9;
            ByteStream __sendStream = mConnectionHandler.Allocate(sendStreamSize);
            // Write header
            IntMarshaller.Encode(__sendStream.Writer, StubId, this.mConnectionHandler);
            ByteMarshaller.Encode(__sendStream.Writer, mModuleId, mConnectionHandler);
            // Code 188 pairs with SetHalftoneForImages at 208.
            IntMarshaller.Encode(__sendStream.Writer, (int)FunctionID.COLORMODE_GET_HALFTONE_FOR_IMAGES, this.mConnectionHandler);

            // ColorMode.GetHalftoneForImages has a return value and/or out params so unreliable remote function calls are not supported!
            ByteStream __returnStream = mConnectionHandler.Send(__sendStream, true);
            Dus.Assert(__returnStream != null, "The connection was lost unexpectedly during method call but 'ColorMode.GetHalftoneForImages' has a return value or out params!");

            // Unmarshal return value
            string __returnValue = StringMarshaller.Decode(__returnStream.Reader, this.mConnectionHandler);
            // Free return stream
            mConnectionHandler.Free(__returnStream);

            // Ensure this object is referenced until the result was delivered.
            GC.KeepAlive(this);

            return __returnValue;
        }

        public String GetHalftoneForText()
        {
            // Allocate send stream
            Int32 sendStreamSize = 0;
            sendStreamSize += 9;
            ByteStream __sendStream = mConnectionHandler.Allocate(sendStreamSize);
            // Write header
            IntMarshaller.Encode(__sendStream.Writer, StubId, this.mConnectionHandler);
            ByteMarshaller.Encode(__sendStream.Writer, mModuleId, mConnectionHandler);
            // Code 189 pairs with SetHalftoneForText at 209.
            IntMarshaller.Encode(__sendStream.Writer, (int)FunctionID.COLORMODE_GET_HALFTONE_FOR_TEXT, this.mConnectionHandler);

            // ColorMode.GetHalftoneForText has a return value and/or out params so unreliable remote function calls are not supported!
            ByteStream __returnStream = mConnectionHandler.Send(__sendStream, true);
            Dus.Assert(__returnStream != null, "The connection was lost unexpectedly during method call but 'ColorMode.GetHalftoneForText' has a return value or out params!");

            // Unmarshal return value
            string __returnValue = StringMarshaller.Decode(__returnStream.Reader, this.mConnectionHandler);
            // Free return stream
            mConnectionHandler.Free(__returnStream);

            // Ensure this object is referenced until the result was delivered.
            GC.KeepAlive(this);

            return __returnValue;
        }

        public String GetHalftoneForGraphics()
        {
            // Allocate send stream
            Int32 sendStreamSize = 0;
            sendStreamSize += 9;
            ByteStream __sendStream = mConnectionHandler.Allocate(sendStreamSize);
            // Write header
            IntMarshaller.Encode(__sendStream.Writer, StubId, this.mConnectionHandler);
            ByteMarshaller.Encode(__sendStream.Writer, mModuleId, mConnectionHandler);
            // Code 190 pairs with SetHalftoneForGraphics at 210.
            IntMarshaller.Encode(__sendStream.Writer, (int)FunctionID.COLORMODE_GET_HALFTONE_FOR_GRAPHICS, this.mConnectionHandler);

            // ColorMode.GetHalftoneForGraphics has a return value and/or out params so unreliable remote function calls are not supported!
            ByteStream __returnStream = mConnectionHandler.Send(__sendStream, true);
            Dus.Assert(__returnStream != null, "The connection was lost unexpectedly during method call but 'ColorMode.GetHalftoneForGraphics' has a return value or out params!");

            // Unmarshal return value
            string __returnValue = StringMarshaller.Decode(__returnStream.Reader, this.mConnectionHandler);
            // Free return stream
            mConnectionHandler.Free(__returnStream);

            // Ensure this object is referenced until the result was delivered.
            GC.KeepAlive(this);

            return __returnValue;
        }

        public String GetHalftoneForGraphicsAndImages()
        {
            // Allocate send stream
            Int32 sendStreamSize = 0;
            sendStreamSize += 9;
            ByteStream __sendStream = mConnectionHandler.Allocate(sendStreamSize);
            // Write header
            IntMarshaller.Encode(__sendStream.Writer, StubId, this.mConnectionHandler);
            ByteMarshaller.Encode(__sendStream.Writer, mModuleId, mConnectionHandler);
            // Code 191 pairs with SetHalftoneForGraphicsAndImages at 211.
            IntMarshaller.Encode(__sendStream.Writer, (int)FunctionID.COLORMODE_GET_HALFTONE_FOR_GRAPHICS_AND_IMAGES, this.mConnectionHandler);

            // ColorMode.GetHalftoneForGraphicsAndImages has a return value and/or out params so unreliable remote function calls are not supported!
            ByteStream __returnStream = mConnectionHandler.Send(__sendStream, true);
            Dus.Assert(__returnStream != null, "The connection was lost unexpectedly during method call but 'ColorMode.GetHalftoneForGraphicsAndImages' has a return value or out params!");

            // Unmarshal return value
            string __returnValue = StringMarshaller.Decode(__returnStream.Reader, this.mConnectionHandler);
            // Free return stream
            mConnectionHandler.Free(__returnStream);

            // Ensure this object is referenced until the result was delivered.
            GC.KeepAlive(this);

            return __returnValue;
        }

        /// <summary>
        /// The RGB and CMYK overrule settings share the OverruleEmbeddedProfileIntent type and its
        /// marshaller.
        /// </summary>
        public Ixvera.IFace.Printqualitysettings.OverruleEmbeddedProfileIntent GetOverruleRGB()
        {
            // Allocate send stream
            Int32 sendStreamSize = 0;
            sendStreamSize += 9;
            ByteStream __sendStream = mConnectionHandler.Allocate(sendStreamSize);
            // Write header
            IntMarshaller.Encode(__sendStream.Writer, StubId, this.mConnectionHandler);
            ByteMarshaller.Encode(__sendStream.Writer, mModuleId, mConnectionHandler);
            // Code 192 pairs with SetOverruleRGB at 212.
            IntMarshaller.Encode(__sendStream.Writer, (int)FunctionID.COLORMODE_GET_OVERRULE_RGB, this.mConnectionHandler);

            // ColorMode.GetOverruleRGB has a return value and/or out params so unreliable remote function calls are not supported!
            ByteStream __returnStream = mConnectionHandler.Send(__sendStream, true);
            Dus.Assert(__returnStream != null, "The connection was lost unexpectedly during method call but 'ColorMode.GetOverruleRGB' has a return value or out params!");

            // Unmarshal return value
            Ixvera.IFace.Printqualitysettings.OverruleEmbeddedProfileIntent __returnValue = Ixvera.IFace.Printqualitysettings.OverruleEmbeddedProfileIntentMarshaller.Decode(__returnStream.Reader, this.mConnectionHandler);
            // Free return stream
            mConnectionHandler.Free(__returnStream);

            // Ensure this object is referenced until the result was delivered.
            GC.KeepAlive(this);

            return __returnValue;
        }

        public Ixvera.IFace.Printqualitysettings.OverruleEmbeddedProfileIntent GetOverruleCMYK()
        {
            // Allocate send stream
            Int32 sendStreamSize = 0;
            sendStreamSize += 9;
            ByteStream __sendStream = mConnectionHandler.Allocate(sendStreamSize);
            // Write header
            IntMarshaller.Encode(__sendStream.Writer, StubId, this.mConnectionHandler);
            ByteMarshaller.Encode(__sendStream.Writer, mModuleId, mConnectionHandler);
            // Code 193 pairs with SetOverruleCMYK at 213.
            IntMarshaller.Encode(__sendStream.Writer, (int)FunctionID.COLORMODE_GET_OVERRULE_CMYK, this.mConnectionHandler);

            // ColorMode.GetOverruleCMYK has a return value and/or out params so unreliable remote function calls are not supported!
            ByteStream __returnStream = mConnectionHandler.Send(__sendStream, true);
            Dus.Assert(__returnStream != null, "The connection was lost unexpectedly during method call but 'ColorMode.GetOverruleCMYK' has a return value or out params!");

            // Unmarshal return value
            Ixvera.IFace.Printqualitysettings.OverruleEmbeddedProfileIntent __returnValue = Ixvera.IFace.Printqualitysettings.OverruleEmbeddedProfileIntentMarshaller.Decode(__returnStream.Reader, this.mConnectionHandler);
            // Free return stream
            mConnectionHandler.Free(__returnStream);

            // Ensure this object is referenced until the result was delivered.
            GC.KeepAlive(this);

            return __returnValue;
        }

        public Boolean GetPdfOutputIntent()
        {
            // Allocate send stream
            Int32 sendStreamSize = 0;
            sendStreamSize += 9;
            ByteStream __sendStream = mConnectionHandler.Allocate(sendStreamSize);
            // Write header
            IntMarshaller.Encode(__sendStream.Writer, StubId, this.mConnectionHandler);
            ByteMarshaller.Encode(__sendStream.Writer, mModuleId, mConnectionHandler);
            // Code 194 pairs with SetPdfOutputIntent at 214.
            IntMarshaller.Encode(__sendStream.Writer, (int)FunctionID.COLORMODE_GET_PDF_OUTPUT_INTENT, this.mConnectionHandler);

            // ColorMode.GetPdfOutputIntent has a return value and/or out params so unreliable remote function calls are not supported!
            ByteStream __returnStream = mConnectionHandler.Send(__sendStream, true);
            Dus.Assert(__returnStream != null, "The connection was lost unexpectedly during method call but 'ColorMode.GetPdfOutputIntent' has a return value or out params!");

            // Unmarshal return value
            bool __returnValue = BoolMarshaller.Decode(__returnStream.Reader, this.mConnectionHandler);
            // Free return stream
            mConnectionHandler.Free(__returnStream);

            // Ensure this object is referenced until the result was delivered.
            GC.KeepAlive(this);

            return __returnValue;
        }

        public String GetColorMappingGroup()
        {
            // Allocate send stream
            Int32 sendStreamSize = 0;
            sendStreamSize += 9;
            ByteStream __sendStream = mConnectionHandler.Allocate(sendStreamSize);
            // Write header
            IntMarshaller.Encode(__sendStream.Writer, StubId, this.mConnectionHandler);
            ByteMarshaller.Encode(__sendStream.Writer, mModuleId, mConnectionHandler);
            // Code 195 is the last getter code. It pairs with SetColorMappingGroup at 215.
            IntMarshaller.Encode(__sendStream.Writer, (int)FunctionID.COLORMODE_GET_COLOR_MAPPING_GROUP, this.mConnectionHandler);

            // ColorMode.GetColorMappingGroup has a return value and/or out params so unreliable remote function calls are not supported!
            ByteStream __returnStream = mConnectionHandler.Send(__sendStream, true);
            Dus.Assert(__returnStream != null, "The connection was lost unexpectedly during method call but 'ColorMode.GetColorMappingGroup' has a return value or out params!");

            // Unmarshal return value
            string __returnValue = StringMarshaller.Decode(__returnStream.Reader, this.mConnectionHandler);
            // Free return stream
            mConnectionHandler.Free(__returnStream);

            // Ensure this object is referenced until the result was delivered.
            GC.KeepAlive(this);

            return __returnValue;
        }

        /// <summary>
        /// The setters send the 9-byte header followed by one encoded argument. Codes run from 196
        /// to 215, which is the matching getter code plus 20.
        /// </summary>
        public void SetDescription(String description)
        {
            // Allocate send stream
            Int32 sendStreamSize = 0;
            sendStreamSize += 9;
            // The send stream is sized from the marshaller's own size for the argument, so
            // Allocate and Encode must agree on string length.
            sendStreamSize += StringMarshaller.SizeOf(description);
            ByteStream __sendStream = mConnectionHandler.Allocate(sendStreamSize);
            // Write header
            IntMarshaller.Encode(__sendStream.Writer, StubId, this.mConnectionHandler);
            ByteMarshaller.Encode(__sendStream.Writer, mModuleId, mConnectionHandler);
            // Code 196 pairs with GetDescription at 176.
            IntMarshaller.Encode(__sendStream.Writer, (int)FunctionID.COLORMODE_SET_DESCRIPTION, this.mConnectionHandler);

            // The argument follows the header directly. The stub reads it back in this position.
            StringMarshaller.Encode(__sendStream.Writer, description, this.mConnectionHandler);
            // Send stream
            ByteStream __returnStream = this.mConnectionHandler.Send(__sendStream, true);
            // Free return stream
            mConnectionHandler.Free(__returnStream);

            // This keeps the proxy alive until the call returns, so the finalizer cannot release
            // the stub object while the call is in flight.
            GC.KeepAlive(this);
        }

        public void SetForceBlackOverprint(Ixvera.IFace.Printqualitysettings.ForceBlackOverprint blackOverprint)
        {
            // Allocate send stream
            Int32 sendStreamSize = 0;
            sendStreamSize += 9;
            // The enum's size comes from its marshaller rather than a fixed number, so changing
            // the enum encoding does not need a change here.
            sendStreamSize += Ixvera.IFace.Printqualitysettings.ForceBlackOverprintMarshaller.SizeOf(blackOverprint);
            ByteStream __sendStream = mConnectionHandler.Allocate(sendStreamSize);
            // Write header
            IntMarshaller.Encode(__sendStream.Writer, StubId, this.mConnectionHandler);
            ByteMarshaller.Encode(__sendStream.Writer, mModuleId, mConnectionHandler);
            // Code 197 pairs with GetForceBlackOverprint at 177.
            IntMarshaller.Encode(__sendStream.Writer, (int)FunctionID.COLORMODE_SET_FORCE_BLACK_OVERPRINT, this.mConnectionHandler);

            Ixvera.IFace.Printqualitysettings.ForceBlackOverprintMarshaller.Encode(__sendStream.Writer, blackOverprint, this.mConnectionHandler);
            // Send stream
            ByteStream __returnStream = this.mConnectionHandler.Send(__sendStream, true);
            // Free return stream
            mConnectionHandler.Free(__returnStream);

            GC.KeepAlive(this);
        }

        public void SetBlackpointCompensationType(Ixvera.IFace.Printqualitysettings.BlackpointCompensation blackpointCompensation)
        {
            // Allocate send stream
            Int32 sendStreamSize = 0;
            sendStreamSize += 9;
            sendStreamSize += Ixvera.IFace.Printqualitysettings.BlackpointCompensationMarshaller.SizeOf(blackpointCompensation);
            ByteStream __sendStream = mConnectionHandler.Allocate(sendStreamSize);
            // Write header
            IntMarshaller.Encode(__sendStream.Writer, StubId, this.mConnectionHandler);
            ByteMarshaller.Encode(__sendStream.Writer, mModuleId, mConnectionHandler);
            // Code 198 pairs with GetBlackpointCompensationType at 178.
            IntMarshaller.Encode(__sendStream.Writer, (int)FunctionID.COLORMODE_SET_BLACKPOINT_COMPENSATION_TYPE, this.mConnectionHandler);

            Ixvera.IFace.Printqualitysettings.BlackpointCompensationMarshaller.Encode(__sendStream.Writer, blackpointCompensation, this.mConnectionHandler);
            // Send stream
            ByteStream __returnStream = this.mConnectionHandler.Send(__sendStream, true);
            // Free return stream
            mConnectionHandler.Free(__returnStream);

            GC.KeepAlive(this);
        }

        public void SetBlackAndWhite(Boolean flag)
        {
            // Allocate send stream
            Int32 sendStreamSize = 0;
            sendStreamSize += 9;
            // Boolean arguments are sized through BoolMarshaller in the same way as every other
            // argument type.
            sendStreamSize += BoolMarshaller.SizeOf(flag);
            ByteStream __sendStream = mConnectionHandler.Allocate(sendStreamSize);
            // Write header
            IntMarshaller.Encode(__sendStream.Writer, StubId, this.mConnectionHandler);
            ByteMarshaller.Encode(__sendStream.Writer, mModuleId, mConnectionHandler);
            // Code 199 pairs with GetBlackAndWhite at 179.
            IntMarshaller.Encode(__sendStream.Writer, (int)FunctionID.COLORMODE_SET_BLACK_AND_WHITE, this.mConnectionHandler);

            BoolMarshaller.Encode(__sendStream.Writer, flag, this.mConnectionHandler);
            // Send stream
            ByteStream __returnStream = this.mConnectionHandler.Send(__sendStream, true);
            // Free return stream
            mConnectionHandler.Free(__returnStream);

            GC.KeepAlive(this);
        }

        public void SetBlackPreservation(Boolean flag)
        {
            // Allocate send stream
            Int32 sendStreamSize = 0;
            sendStreamSize += 9;
            sendStreamSize += BoolMarshaller.SizeOf(flag);
            ByteStream __sendStream = mConnectionHandler.Allocate(sendStreamSize);
            // Write header
            IntMarshaller.Encode(__sendStream.Writer, StubId, this.mConnectionHandler);
            ByteMarshaller.Encode(__sendStream.Writer, mModuleId, mConnectionHandler);
            // Code 200 pairs with GetBlackPreservation at 180.
            IntMarshaller.Encode(__sendStream.Writer, (int)FunctionID.COLORMODE_SET_BLACK_PRESERVATION, this.mConnectionHandler);

            BoolMarshaller.Encode(__sendStream.Writer, flag, this.mConnectionHandler);
            // Send stream
            ByteStream __returnStream = this.mConnectionHandler.Send(__sendStream, true);
            // Free return stream
            mConnectionHandler.Free(__returnStream);

            GC.KeepAlive(this);
        }

        public void SetCMYKSaturationIntentICCComplient(Boolean flag)
        {
            // Allocate send stream
            Int32 sendStreamSize = 0;
            sendStreamSize += 9;
            sendStreamSize += BoolMarshaller.SizeOf(flag);
            ByteStream __sendStream = mConnectionHandler.Allocate(sendStreamSize);
            // Write header
            IntMarshaller.Encode(__sendStream.Writer, StubId, this.mConnectionHandler);
            ByteMarshaller.Encode(__sendStream.Writer, mModuleId, mConnectionHandler);
            // Code 201 pairs with GetCMYKSaturationIntentICCComplient at 181.
            IntMarshaller.Encode(__sendStream.Writer, (int)FunctionID.COLORMODE_SET_CMYK_SATURATION_INTENT_ICC_COMPLIENT, this.mConnectionHandler);

            BoolMarshaller.Encode(__sendStream.Writer, flag, this.mConnectionHandler);
            // Send stream
            ByteStream __returnStream = this.mConnectionHandler.Send(__sendStream, true);
            // Free return stream
            mConnectionHandler.Free(__returnStream);

            GC.KeepAlive(this);
        }

        public void SetDeviceRGBProfile(String deviceprofile)
        {
            // Allocate send stream
            Int32 sendStreamSize = 0;
            sendStreamSize += 9;
            sendStreamSize += StringMarshaller.SizeOf(deviceprofile);
            ByteStream __sendStream = mConnectionHandler.Allocate(sendStreamSize);
            // Write header
            IntMarshaller.Encode(__sendStream.Writer, StubId, this.mConnectionHandler);
            ByteMarshaller.Encode(__sendStream.Writer, mModuleId, mConnectionHandler);
            // Code 202 pairs with GetDeviceRGBProfile at 182.
            IntMarshaller.Encode(__sendStream.Writer, (int)FunctionID.COLORMODE_SET_DEVICE_RGB_PROFILE, this.mConnectionHandler);

            StringMarshaller.Encode(__sendStream.Writer, deviceprofile, this.mConnectionHandler);
            // Send stream
            ByteStream __returnStream = this.mConnectionHandler.Send(__sendStream, true);
            // Free return stream
            mConnectionHandler.Free(__returnStream);

            GC.KeepAlive(this);
        }

        public void SetDeviceRGBIntent(Ixvera.IFace.Printqualitysettings.RenderingIntent deviceintent)
        {
            // Allocate send stream
            Int32 sendStreamSize = 0;
            sendStreamSize += 9;
            sendStreamSize += Ixvera.IFace.Printqualitysettings.RenderingIntentMarshaller.SizeOf(deviceintent);
            ByteStream __sendStream = mConnectionHandler.Allocate(sendStreamSize);
            // Write header
            IntMarshaller.Encode(__sendStream.Writer, StubId, this.mConnectionHandler);
            ByteMarshaller.Encode(__sendStream.Writer, mModuleId, mConnectionHandler);
            // Code 203 pairs with GetDeviceRGBIntent at 183.
            IntMarshaller.Encode(__sendStream.Writer, (int)FunctionID.COLORMODE_SET_DEVICE_RGB_INTENT, this.mConnectionHandler);

            Ixvera.IFace.Printqualitysettings.RenderingIntentMarshaller.Encode(__sendStream.Writer, deviceintent, this.mConnectionHandler);
            // Send stream
            ByteStream __returnStream = this.mConnectionHandler.Send(__sendStream, true);
            // Free return stream
            mConnectionHandler.Free(__returnStream);

            GC.KeepAlive(this);
        }

        public void SetDeviceCMYKProfile(String deviceprofile)
        {
            // Allocate send stream
            Int32 sendStreamSize = 0;
            sendStreamSize += 9;
            sendStreamSize += StringMarshaller.SizeOf(deviceprofile);
            ByteStream __sendStream = mConnectionHandler.Allocate(sendStreamSize);
            // Write header
            IntMarshaller.Encode(__sendStream.Writer, StubId, this.mConnectionHandler);
            ByteMarshaller.Encode(__sendStream.Writer, mModuleId, mConnectionHandler);
            // Code 204 pairs with GetDeviceCMYKProfile at 184.
            IntMarshaller.Encode(__sendStream.Writer, (int)FunctionID.COLORMODE_SET_DEVICE_CMYK_PROFILE, this.mConnectionHandler);

            StringMarshaller.Encode(__sendStream.Writer, deviceprofile, this.mConnectionHandler);
            // Send stream
            ByteStream __returnStream = this.mConnectionHandler.Send(__sendStream, true);
            // Free return stream
            mConnectionHandler.Free(__returnStream);

            GC.KeepAlive(this);
        }

        public void SetDeviceCMYKIntent(Ixvera.IFace.Printqualitysettings.RenderingIntent deviceintent)
        {
            // Allocate send stream
            Int32 sendStreamSize = 0;
            sendStreamSize += 9;
            sendStreamSize += Ixvera.IFace.Printqualitysettings.RenderingIntentMarshaller.SizeOf(deviceintent);
            ByteStream __sendStream = mConnectionHandler.Allocate(sendStreamSize);
            // Write header
            IntMarshaller.Encode(__sendStream.Writer, StubId, this.mConnectionHandler);
            ByteMarshaller.Encode(__sendStream.Writer, mModuleId, mConnectionHandler);
            // Code 205 pairs with GetDeviceCMYKIntent at 185.
            IntMarshaller.Encode(__sendStream.Writer, (int)FunctionID.COLORMODE_SET_DEVICE_CMYK_INTENT, this.mConnectionHandler);

            Ixvera.IFace.Printqualitysettings.RenderingIntentMarshaller.Encode(__sendStream.Writer, deviceintent, this.mConnectionHandler);
            // Send stream
            ByteStream __returnStream = this.mConnectionHandler.Send(__sendStream, true);
            // Free return stream
            mConnectionHandler.Free(__returnStream);

            GC.KeepAlive(this);
        }

        public void SetSpotcolorMatching(Boolean flag)
        {
            // Allocate send stream
            Int32 sendStreamSize = 0;
            sendStreamSize += 9;
            sendStreamSize += BoolMarshaller.SizeOf(flag);
            ByteStream __sendStream = mConnectionHandler.Allocate(sendStreamSize);
            // Write header
            IntMarshaller.Encode(__sendStream.Writer, StubId, this.mConnectionHandler);
            ByteMarshaller.Encode(__sendStream.Writer, mModuleId, mConnectionHandler);
            // Code 206 pairs with GetSpotcolorMatching at 186.
            IntMarshaller.Encode(__sendStream.Writer, (int)FunctionID.COLORMODE_SET_SPOTCOLOR_MATCHING, this.mConnectionHandler);

            BoolMarshaller.Encode(__sendStream.Writer, flag, this.mConnectionHandler);
            // Send stream
            ByteStream __returnStream = this.mConnectionHandler.Send(__sendStream, true);
            // Free return stream
            mConnectionHandler.Free(__returnStream);

            GC.KeepAlive(this);
        }

        public void SetPDFOverprint(Boolean flag)
        {
            // Allocate send stream
            Int32 sendStreamSize = 0;
            sendStreamSize += 9;
            sendStreamSize += BoolMarshaller.SizeOf(flag);
            ByteStream __sendStream = mConnectionHandler.Allocate(sendStreamSize);
            // Write header
            IntMarshaller.Encode(__sendStream.Writer, StubId, this.mConnectionHandler);
            ByteMarshaller.Encode(__sendStream.Writer, mModuleId, mConnectionHandler);
            // Code 207 pairs with GetPDFOverprint at 187.
            IntMarshaller.Encode(__sendStream.Writer, (int)FunctionID.COLORMODE_SET_PDF_OVERPRINT, this.mConnectionHandler);

            BoolMarshaller.Encode(__sendStream.Writer, flag, this.mConnectionHandler);
            // Send stream
            ByteStream __returnStream = this.mConnectionHandler.Send(__sendStream, true);
            // Free return stream
            mConnectionHandler.Free(__returnStream);

            GC.KeepAlive(this);
        }

        public void SetHalftoneForImages(String halftone)
        {
            // Allocate send stream
            Int32 sendStreamSize = 0;
            sendStreamSize += 9;
            sendStreamSize += StringMarshaller.SizeOf(halftone);
            ByteStream __sendStream = mConnectionHandler.Allocate(sendStreamSize);
            // Write header
            IntMarshaller.Encode(__sendStream.Writer, StubId, this.mConnectionHandler);
            ByteMarshaller.Encode(__sendStream.Writer, mModuleId, mConnectionHandler);
            // Code 208 pairs with GetHalftoneForImages at 188.
            IntMarshaller.Encode(__sendStream.Writer, (int)FunctionID.COLORMODE_SET_HALFTONE_FOR_IMAGES, this.mConnectionHandler);

            StringMarshaller.Encode(__sendStream.Writer, halftone, this.mConnectionHandler);
            // Send stream
            ByteStream __returnStream = this.mConnectionHandler.Send(__sendStream, true);
            // Free return stream
            mConnectionHandler.Free(__returnStream);

            GC.KeepAlive(this);
        }

        public void SetHalftoneForText(String halftone)
        {
            // Allocate send stream
            Int32 sendStreamSize = 0;
            sendStreamSize += 9;
            sendStreamSize += StringMarshaller.SizeOf(halftone);
            ByteStream __sendStream = mConnectionHandler.Allocate(sendStreamSize);
            // Write header
            IntMarshaller.Encode(__sendStream.Writer, StubId, this.mConnectionHandler);
            ByteMarshaller.Encode(__sendStream.Writer, mModuleId, mConnectionHandler);
            // Code 209 pairs with GetHalftoneForText at 189.
            IntMarshaller.Encode(__sendStream.Writer, (int)FunctionID.COLORMODE_SET_HALFTONE_FOR_TEXT, this.mConnectionHandler);

            StringMarshaller.Encode(__sendStream.Writer, halftone, this.mConnectionHandler);
            // Send stream
            ByteStream __returnStream = this.mConnectionHandler.Send(__sendStream, true);
            // Free return stream
            mConnectionHandler.Free(__returnStream);

            GC.KeepAlive(this);
        }

        public void SetHalftoneForGraphics(String halftone)
        {
            // Allocate send stream
            Int32 sendStreamSize = 0;
            sendStreamSize += 9;
            sendStreamSize += StringMarshaller.SizeOf(halftone);
            ByteStream __sendStream = mConnectionHandler.Allocate(sendStreamSize);
            // Write header
            IntMarshaller.Encode(__sendStream.Writer, StubId, this.mConnectionHandler);
            ByteMarshaller.Encode(__sendStream.Writer, mModuleId, mConnectionHandler);
            // Code 210 pairs with GetHalftoneForGraphics at 190.
            IntMarshaller.Encode(__sendStream.Writer, (int)FunctionID.COLORMODE_SET_HALFTONE_FOR_GRAPHICS, this.mConnectionHandler);

            StringMarshaller.Encode(__sendStream.Writer, halftone, this.mConnectionHandler);
            // Send stream
            ByteStream __returnStream = this.mConnectionHandler.Send(__sendStream, true);
            // Free return stream
            mConnectionHandler.Free(__returnStream);

            GC.KeepAlive(this);
        }

        public void SetHalftoneForGraphicsAndImages(String halftone)
        {
            // Allocate send stream
            Int32 sendStreamSize = 0;
            sendStreamSize += 9;
            sendStreamSize += StringMarshaller.SizeOf(halftone);
            ByteStream __sendStream = mConnectionHandler.Allocate(sendStreamSize);
            // Write header
            IntMarshaller.Encode(__sendStream.Writer, StubId, this.mConnectionHandler);
            ByteMarshaller.Encode(__sendStream.Writer, mModuleId, mConnectionHandler);
            // Code 211 pairs with GetHalftoneForGraphicsAndImages at 191.
            IntMarshaller.Encode(__sendStream.Writer, (int)FunctionID.COLORMODE_SET_HALFTONE_FOR_GRAPHICS_AND_IMAGES, this.mConnectionHandler);

            StringMarshaller.Encode(__sendStream.Writer, halftone, this.mConnectionHandler);
            // Send stream
            ByteStream __returnStream = this.mConnectionHandler.Send(__sendStream, true);
            // Free return stream
            mConnectionHandler.Free(__returnStream);

            GC.KeepAlive(this);
        }

        public void SetOverruleRGB(Ixvera.IFace.Printqualitysettings.OverruleEmbeddedProfileIntent flag)
        {
            // Allocate send stream
            Int32 sendStreamSize = 0;
            sendStreamSize += 9;
            sendStreamSize += Ixvera.IFace.Printqualitysettings.OverruleEmbeddedProfileIntentMarshaller.SizeOf(flag);
            ByteStream __sendStream = mConnectionHandler.Allocate(sendStreamSize);
            // Write header
            IntMarshaller.Encode(__sendStream.Writer, StubId, this.mConnectionHandler);
            ByteMarshaller.Encode(__sendStream.Writer, mModuleId, mConnectionHandler);
            // Code 212 pairs with GetOverruleRGB at 192.
            IntMarshaller.Encode(__sendStream.Writer, (int)FunctionID.COLORMODE_SET_OVERRULE_RGB, this.mConnectionHandler);

            Ixvera.IFace.Printqualitysettings.OverruleEmbeddedProfileIntentMarshaller.Encode(__sendStream.Writer, flag, this.mConnectionHandler);
            // Send stream
            ByteStream __returnStream = this.mConnectionHandler.Send(__sendStream, true);
            // Free return stream
            mConnectionHandler.Free(__returnStream);

            GC.KeepAlive(this);
        }

        public void SetOverruleCMYK(Ixvera.IFace.Printqualitysettings.OverruleEmbeddedProfileIntent flag)
        {
            // Allocate send stream
            Int32 sendStreamSize = 0;
            sendStreamSize += 9;
            sendStreamSize += Ixvera.IFace.Printqualitysettings.OverruleEmbeddedProfileIntentMarshaller.SizeOf(flag);
            ByteStream __sendStream = mConnectionHandler.Allocate(sendStreamSize);
            // Write header
            IntMarshaller.Encode(__sendStream.Writer, StubId, this.mConnectionHandler);
            ByteMarshaller.Encode(__sendStream.Writer, mModuleId, mConnectionHandler);
            // Code 213 pairs with GetOverruleCMYK at 193.
            IntMarshaller.Encode(__sendStream.Writer, (int)FunctionID.COLORMODE_SET_OVERRULE_CMYK, this.mConnectionHandler);

            Ixvera.IFace.Printqualitysettings.OverruleEmbeddedProfileIntentMarshaller.Encode(__sendStream.Writer, flag, this.mConnectionHandler);
            // Send stream
            ByteStream __returnStream = this.mConnectionHandler.Send(__sendStream, true);
            // Free return stream
            mConnectionHandler.Free(__returnStream);

            GC.KeepAlive(this);
        }

        public void SetPdfOutputIntent(Boolean flag)
        {
            // Allocate send stream
            Int32 sendStreamSize = 0;
            sendStreamSize += 9;
            sendStreamSize += BoolMarshaller.SizeOf(flag);
            ByteStream __sendStream = mConnectionHandler.Allocate(sendStreamSize);
            // Write header
            IntMarshaller.Encode(__sendStream.Writer, StubId, this.mConnectionHandler);
            ByteMarshaller.Encode(__sendStream.Writer, mModuleId, mConnectionHandler);
            // Code 214 pairs with GetPdfOutputIntent at 194.
            IntMarshaller.Encode(__sendStream.Writer, (int)FunctionID.COLORMODE_SET_PDF_OUTPUT_INTENT, this.mConnectionHandler);

            BoolMarshaller.Encode(__sendStream.Writer, flag, this.mConnectionHandler);
            // Send stream
            ByteStream __returnStream = this.mConnectionHandler.Send(__sendStream, true);
            // Free return stream
            mConnectionHandler.Free(__returnStream);

            GC.KeepAlive(this);
        }

        public void SetColorMappingGroup(String colorMappingGroupName)
        {
            // Allocate send stream
            Int32 sendStreamSize = 0;
            sendStreamSize += 9;
            sendStreamSize += StringMarshaller.SizeOf(colorMappingGroupName);
            ByteStream __sendStream = mConnectionHandler.Allocate(sendStreamSize);
            // Write header
            IntMarshaller.Encode(__sendStream.Writer, StubId, this.mConnectionHandler);
            ByteMarshaller.Encode(__sendStream.Writer, mModuleId, mConnectionHandler);
            // Code 215 is the highest code this proxy uses. It pairs with GetColorMappingGroup at
            // 195.
            IntMarshaller.Encode(__sendStream.Writer, (int)FunctionID.COLORMODE_SET_COLOR_MAPPING_GROUP, this.mConnectionHandler);

            StringMarshaller.Encode(__sendStream.Writer, colorMappingGroupName, this.mConnectionHandler);
            // Send stream
            ByteStream __returnStream = this.mConnectionHandler.Send(__sendStream, true);
            // Free return stream
            mConnectionHandler.Free(__returnStream);

            GC.KeepAlive(this);
        }
    }
}
