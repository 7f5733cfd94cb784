/*
 * Client-side proxy that turns each ISpotcolors call into a request sent through a
 * ConnectionHandler to a remote stub, and turns the reply back into return values and out
 * parameters. Every request starts with the same header: the stub id, the module id byte and a
 * function id. The arguments follow in parameter order, and the buffer is sized beforehand as the
 * header size plus each argument's SizeOf. Replies are read in a fixed order, with the return
 * value first and then any out parameters, and every reply buffer is then handed back with Free.
 * The remote lifetime is tracked by a local reference count that starts at 1, grows through
 * IncreaseReferenceCount and is sent once, in a single remove-reference message, by
 * ReleaseReferences.
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using Ixvera.Proglibs.Dus;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
	// proxy of ISpotcolors
	//   generated for: interface ISpotcolors
	//                  extends nothing
	// 
	internal class SpotcolorsProxy : ISpotcolors, Ixvera.Proglibs.Ipc2.IProxy
	{
		/// <summary>
		/// Set once, under the lock in ReleaseReferences. It lets the remove-reference message go
		/// out at most once, and stops the finalizer from scheduling a release after an explicit
		/// one.
		/// </summary>
		private bool mDisposed = false;
		/// <summary>
		/// Carries every request and reply. It also supplies the module id and the stub routing
		/// entry that ReleaseReferences removes.
		/// </summary>
		private ConnectionHandler mConnectionHandler = null;
		/// <summary>
		/// Passed to the marshallers of structured values: spot colours, libraries, listeners,
		/// lists, Lab and CMYK values. The plain string, int, byte and bool marshallers are called
		/// without it.
		/// </summary>
		private readonly IInterfaceBrokers mBrokers;
		/// <summary>
		/// Looked up once in the constructor and written as a single byte right after the stub id
		/// in every request, including the remove-reference message.
		/// </summary>
		private byte mModuleId;

		/// <summary>
		/// Get-only and set once by the constructor. It is the first int of every request and the
		/// key passed to RemoveProxy on release.
		/// </summary>
		public int StubId
		{
			get;
		}

		/// <summary>
		/// Starts at 1 for the reference the proxy is created with, and each IncreaseReferenceCount
		/// adds one. ReleaseReferences sends the total so the peer can drop all of them in one
		/// message. Example: a proxy created and then increased twice holds 3, so its single
		/// remove-reference message carries 3.
		/// </summary>
		private int mReferenceCount = 1;

		//-------------------------------------------------------------------------
		/// <summary>SpotcolorsProxy - constructor </summary>
		internal SpotcolorsProxy(int stubId, ConnectionHandler connectionHandler, IInterfaceBrokers brokers)
		{
			StubId = stubId;
			mConnectionHandler = connectionHandler;
			mBrokers = brokers;
			// The handler must be non-null, because it is dereferenced here before the constructor
			// returns. The id is cached so later calls do not look it up again.
			mModuleId = mConnectionHandler.GetModuleId("colori");
		}

		//-------------------------------------------------------------------------
		/// <summary>~SpotcolorsProxy - destructor </summary>
		~SpotcolorsProxy()
		{
			// Any exception while scheduling the release is swallowed, because an exception
			// escaping a finalizer ends the process in .NET.
			try
			{
				// The flag is read here without the lock. ReleaseReferences checks it again under
				// the lock, so if a release has already happened, the scheduled call returns at
				// once.
				if (!mDisposed)
				{
					// Run on the thread pool, so the finalizer thread never waits for the peer's reply.
					System.Threading.Tasks.Task.Run(ReleaseReferences);
				}
			}
			catch (System.Exception)
			{
			}
		}

		//-------------------------------------------------------------------------
		/// <summary>ReleaseReferences - release references </summary>
		public void ReleaseReferences()
		{
			// Uses the same monitor as IncreaseReferenceCount. Only the first caller gets past the
			// flag check, so explicit calls and a finalizer-scheduled call together send at most
			// one remove-reference message.
			lock (this)
			{
				if (mDisposed) return;
				mDisposed = true;
			}
			// Runs whether or not the connection is up, so the handler stops routing to this stub
			// id even when the remote side can no longer be told.
			// Before the count is read: the handler raises a reused proxy's count under its own lock,
			// which RemoveProxy takes, so no reference joins the count after it is sent.
			mConnectionHandler.RemoveProxy(StubId);

			// When the connection is down nothing is sent; the local routing entry has already
			// been removed above.
			if (mConnectionHandler.IsConnected)
			{
				// The payload beyond the header is one int, the reference count, hence the extra 4
				// bytes. The header fields are the same three that every other request starts
				// with.
				ByteStream out_ = mConnectionHandler.Allocate((int)IPCConstants.ProxyHeaderSize + 4);
				IntMarshaller.Encode(out_.Writer, StubId, mConnectionHandler);
				ByteMarshaller.Encode(out_.Writer, mModuleId, mConnectionHandler);
				IntMarshaller.Encode(out_.Writer, (int)FunctionID.SPOTCOLORS__REMOVE_REF, mConnectionHandler);
				// The whole accumulated count goes out in one message rather than one message per
				// reference.
				IntMarshaller.Encode(out_.Writer, mReferenceCount, mConnectionHandler);
				// This reply carries nothing to read; it is only handed back to the handler.
				ByteStream in_ = mConnectionHandler.Send(out_, true);
				mConnectionHandler.Free(in_);
			}
		}

		//-------------------------------------------------------------------------
		/// <summary>IncreaseReferenceCount - reference increase </summary>
		public void IncreaseReferenceCount()
		{
			// Shares the proxy's monitor with ReleaseReferences. Each call adds one reference,
			// which the eventual remove-reference message releases along with the rest.
			lock (this)
				mReferenceCount++;
		}

		//-------------------------------------------------------------------------
		// ResetSpotcolor
		//
		public void ResetSpotcolor(System.Collections.Generic.List<ISpotcolor> spotcolorList)
		{
			// The buffer size is the header plus the list's encoded size. It must come from the
			// same marshaller that encodes the list below, so the allocation matches what is
			// written.
			int size = (int)IPCConstants.ProxyHeaderSize;
			size += SpotcolorListMarshaller.SizeOf(spotcolorList);
			ByteStream out_ = mConnectionHandler.Allocate(size);
			IntMarshaller.Encode(out_.Writer, StubId, mConnectionHandler);
			ByteMarshaller.Encode(out_.Writer, mModuleId, mConnectionHandler);
			IntMarshaller.Encode(out_.Writer, (int)FunctionID.SPOTCOLORS_RESET_SPOTCOLOR, mConnectionHandler);
			SpotcolorListMarshaller.Encode(out_.Writer, spotcolorList, mConnectionHandler, mBrokers);
			// This call returns nothing, so nothing is decoded from the reply before it goes back
			// to the handler.
			ByteStream in_ = mConnectionHandler.Send(out_, true);
			mConnectionHandler.Free(in_);
			// Keeps the proxy reachable until after the reply. Without it the finalizer could
			// schedule ReleaseReferences and remove this stub while the call is still in flight.
			System.GC.KeepAlive(this);
		}

		//-------------------------------------------------------------------------
		// ResetLibrary
		//
		public bool ResetLibrary(ISpotcolorLibrary spotcolorlib)
		{
			int size = (int)IPCConstants.ProxyHeaderSize;
			// Sized and encoded with the same library marshaller, so the allocation and the bytes
			// written stay in step.
			size += SpotcolorLibraryMarshaller.SizeOf(spotcolorlib);
			ByteStream out_ = mConnectionHandler.Allocate(size);
			IntMarshaller.Encode(out_.Writer, StubId, mConnectionHandler);
			ByteMarshaller.Encode(out_.Writer, mModuleId, mConnectionHandler);
			IntMarshaller.Encode(out_.Writer, (int)FunctionID.SPOTCOLORS_RESET_LIBRARY, mConnectionHandler);
			SpotcolorLibraryMarshaller.Encode(out_.Writer, spotcolorlib, mConnectionHandler, mBrokers);
			ByteStream in_ = mConnectionHandler.Send(out_, true);
			// The result below is read from the reply, so the assert checks that a reply arrived
			// before its Reader is used.
			Dus.Assert(in_ != null, "The connection was lost unexpectedly during method call but \'Spotcolors.ResetLibrary\' has a return value or out params!", "DUS",  "C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\SpotcolorsProxy.cs", 113, "ResetLibrary");
			// The bool is the first and only value in this reply.
			bool retVal = BoolMarshaller.Decode(in_.Reader, mConnectionHandler);
			mConnectionHandler.Free(in_);
			// Keeps the library argument reachable until the reply has been read. The other
			// methods that take a library, spot colour or listener do the same.
			System.GC.KeepAlive(spotcolorlib);
			System.GC.KeepAlive(this);
			return retVal;
		}

		//-------------------------------------------------------------------------
		// ExportLibrary
		//
		public bool ExportLibrary(ISpotcolorLibrary spotcolorlib, out string path)
		{
			int size = (int)IPCConstants.ProxyHeaderSize;
			size += SpotcolorLibraryMarshaller.SizeOf(spotcolorlib);
			ByteStream out_ = mConnectionHandler.Allocate(size);
			IntMarshaller.Encode(out_.Writer, StubId, mConnectionHandler);
			ByteMarshaller.Encode(out_.Writer, mModuleId, mConnectionHandler);
			IntMarshaller.Encode(out_.Writer, (int)FunctionID.SPOTCOLORS_EXPORT_LIBRARY, mConnectionHandler);
			SpotcolorLibraryMarshaller.Encode(out_.Writer, spotcolorlib, mConnectionHandler, mBrokers);
			ByteStream in_ = mConnectionHandler.Send(out_, true);
			// A reply is required here, because both the bool result and the path out parameter
			// are read from it.
			Dus.Assert(in_ != null, "The connection was lost unexpectedly during method call but \'Spotcolors.ExportLibrary\' has a return value or out params!", "DUS",  "C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\SpotcolorsProxy.cs", 135, "ExportLibrary");
			bool retVal = BoolMarshaller.Decode(in_.Reader, mConnectionHandler);
			// The reply holds the bool result first and then the path. Decoding them in any other
			// order would misread both.
			path = StringMarshaller.Decode(in_.Reader, mConnectionHandler);
			mConnectionHandler.Free(in_);
			System.GC.KeepAlive(spotcolorlib);
			System.GC.KeepAlive(this);
			return retVal;
		}

		//-------------------------------------------------------------------------
		// ParseLibrary
		//
		public bool ParseLibrary(string path, out ISpotcolorLibrary library)
		{
			int size = (int)IPCConstants.ProxyHeaderSize;
			// Only the path string is sent. The library comes back as an out parameter, so the
			// brokers are needed for decoding but not for encoding.
			size += StringMarshaller.SizeOf(path);
			ByteStream out_ = mConnectionHandler.Allocate(size);
			IntMarshaller.Encode(out_.Writer, StubId, mConnectionHandler);
			ByteMarshaller.Encode(out_.Writer, mModuleId, mConnectionHandler);
			IntMarshaller.Encode(out_.Writer, (int)FunctionID.SPOTCOLORS_PARSE_LIBRARY, mConnectionHandler);
			StringMarshaller.Encode(out_.Writer, path, mConnectionHandler);
			ByteStream in_ = mConnectionHandler.Send(out_, true);
			Dus.Assert(in_ != null, "The connection was lost unexpectedly during method call but \'Spotcolors.ParseLibrary\' has a return value or out params!", "DUS",  "C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\SpotcolorsProxy.cs", 158, "ParseLibrary");
			bool retVal = BoolMarshaller.Decode(in_.Reader, mConnectionHandler);
			// The library is decoded after the bool whatever that bool's value, so the out
			// parameter is assigned on every call that gets a reply.
			library = SpotcolorLibraryMarshaller.Decode(in_.Reader, mConnectionHandler, mBrokers);
			mConnectionHandler.Free(in_);
			System.GC.KeepAlive(this);
			return retVal;
		}

		//-------------------------------------------------------------------------
		// AddLibrary
		//
		public bool AddLibrary(string path, out ISpotcolorLibrary library)
		{
			int size = (int)IPCConstants.ProxyHeaderSize;
			size += StringMarshaller.SizeOf(path);
			ByteStream out_ = mConnectionHandler.Allocate(size);
			IntMarshaller.Encode(out_.Writer, StubId, mConnectionHandler);
			ByteMarshaller.Encode(out_.Writer, mModuleId, mConnectionHandler);
			IntMarshaller.Encode(out_.Writer, (int)FunctionID.SPOTCOLORS_ADD_LIBRARY, mConnectionHandler);
			// Same wire shape as ParseLibrary; only the function id written above tells the peer
			// to add rather than parse.
			StringMarshaller.Encode(out_.Writer, path, mConnectionHandler);
			ByteStream in_ = mConnectionHandler.Send(out_, true);
			Dus.Assert(in_ != null, "The connection was lost unexpectedly during method call but \'Spotcolors.AddLibrary\' has a return value or out params!", "DUS",  "C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\SpotcolorsProxy.cs", 180, "AddLibrary");
			bool retVal = BoolMarshaller.Decode(in_.Reader, mConnectionHandler);
			// As in ParseLibrary, the bool is read first and the library second.
			library = SpotcolorLibraryMarshaller.Decode(in_.Reader, mConnectionHandler, mBrokers);
			mConnectionHandler.Free(in_);
			System.GC.KeepAlive(this);
			return retVal;
		}

		//-------------------------------------------------------------------------
		// RemoveLibrary
		//
		public SpotcolorsRemoveResult RemoveLibrary(ISpotcolorLibrary spotcolorlib)
		{
			int size = (int)IPCConstants.ProxyHeaderSize;
			size += SpotcolorLibraryMarshaller.SizeOf(spotcolorlib);
			ByteStream out_ = mConnectionHandler.Allocate(size);
			IntMarshaller.Encode(out_.Writer, StubId, mConnectionHandler);
			ByteMarshaller.Encode(out_.Writer, mModuleId, mConnectionHandler);
			IntMarshaller.Encode(out_.Writer, (int)FunctionID.SPOTCOLORS_REMOVE_LIBRARY, mConnectionHandler);
			SpotcolorLibraryMarshaller.Encode(out_.Writer, spotcolorlib, mConnectionHandler, mBrokers);
			ByteStream in_ = mConnectionHandler.Send(out_, true);
			Dus.Assert(in_ != null, "The connection was lost unexpectedly during method call but \'Spotcolors.RemoveLibrary\' has a return value or out params!", "DUS",  "C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\SpotcolorsProxy.cs", 202, "RemoveLibrary");
			// The result is read with its own SpotcolorsRemoveResult marshaller instead of as a
			// bool.
			SpotcolorsRemoveResult retVal = SpotcolorsRemoveResultMarshaller.Decode(in_.Reader, mConnectionHandler);
			mConnectionHandler.Free(in_);
			// Keeps the library argument reachable until the result has been decoded.
			System.GC.KeepAlive(spotcolorlib);
			System.GC.KeepAlive(this);
			return retVal;
		}

		//-------------------------------------------------------------------------
		// GetNames
		//
		public System.Collections.Generic.List<string> GetNames(string library)
		{
			int size = (int)IPCConstants.ProxyHeaderSize;
			// The single library string is the whole payload after the header.
			size += StringMarshaller.SizeOf(library);
			ByteStream out_ = mConnectionHandler.Allocate(size);
			IntMarshaller.Encode(out_.Writer, StubId, mConnectionHandler);
			ByteMarshaller.Encode(out_.Writer, mModuleId, mConnectionHandler);
			IntMarshaller.Encode(out_.Writer, (int)FunctionID.SPOTCOLORS_GET_NAMES, mConnectionHandler);
			StringMarshaller.Encode(out_.Writer, library, mConnectionHandler);
			ByteStream in_ = mConnectionHandler.Send(out_, true);
			Dus.Assert(in_ != null, "The connection was lost unexpectedly during method call but \'Spotcolors.GetNames\' has a return value or out params!", "DUS",  "C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\SpotcolorsProxy.cs", 224, "GetNames");
			// The names come back as one list, decoded with the brokers.
			System.Collections.Generic.List<string> retVal = NameListMarshaller.Decode(in_.Reader, mConnectionHandler, mBrokers);
			mConnectionHandler.Free(in_);
			System.GC.KeepAlive(this);
			return retVal;
		}

		//-------------------------------------------------------------------------
		// GetSpotColorData
		//
		public System.Collections.Generic.List<SpotColorData> GetSpotColorData(string library)
		{
			int size = (int)IPCConstants.ProxyHeaderSize;
			size += StringMarshaller.SizeOf(library);
			ByteStream out_ = mConnectionHandler.Allocate(size);
			IntMarshaller.Encode(out_.Writer, StubId, mConnectionHandler);
			ByteMarshaller.Encode(out_.Writer, mModuleId, mConnectionHandler);
			IntMarshaller.Encode(out_.Writer, (int)FunctionID.SPOTCOLORS_GET_SPOT_COLOR_DATA, mConnectionHandler);
			StringMarshaller.Encode(out_.Writer, library, mConnectionHandler);
			ByteStream in_ = mConnectionHandler.Send(out_, true);
			Dus.Assert(in_ != null, "The connection was lost unexpectedly during method call but \'Spotcolors.GetSpotColorData\' has a return value or out params!", "DUS",  "C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\SpotcolorsProxy.cs", 245, "GetSpotColorData");
			// Same request as GetNames under a different function id. The reply is decoded as a
			// list of SpotColorData instead of strings.
			System.Collections.Generic.List<SpotColorData> retVal = SpotColorDataListMarshaller.Decode(in_.Reader, mConnectionHandler, mBrokers);
			mConnectionHandler.Free(in_);
			System.GC.KeepAlive(this);
			return retVal;
		}

		//-------------------------------------------------------------------------
		// Find
		//
		public System.Collections.Generic.List<ISpotcolor> Find(string library, string filter, int rangeStart, int rangeEnd)
		{
			// The size adds two string sizes and two int sizes to the header. Summing them in a
			// different order gives the same total.
			int size = (int)IPCConstants.ProxyHeaderSize;
			size += StringMarshaller.SizeOf(library);
			size += StringMarshaller.SizeOf(filter);
			size += IntMarshaller.SizeOf(rangeStart);
			size += IntMarshaller.SizeOf(rangeEnd);
			ByteStream out_ = mConnectionHandler.Allocate(size);
			IntMarshaller.Encode(out_.Writer, StubId, mConnectionHandler);
			ByteMarshaller.Encode(out_.Writer, mModuleId, mConnectionHandler);
			IntMarshaller.Encode(out_.Writer, (int)FunctionID.SPOTCOLORS_FIND, mConnectionHandler);
			StringMarshaller.Encode(out_.Writer, library, mConnectionHandler);
			StringMarshaller.Encode(out_.Writer, filter, mConnectionHandler);
			// The two range ints are written after both strings, start before end, and the peer
			// must read them in that same order.
			IntMarshaller.Encode(out_.Writer, rangeStart, mConnectionHandler);
			IntMarshaller.Encode(out_.Writer, rangeEnd, mConnectionHandler);
			ByteStream in_ = mConnectionHandler.Send(out_, true);
			Dus.Assert(in_ != null, "The connection was lost unexpectedly during method call but \'Spotcolors.Find\' has a return value or out params!", "DUS",  "C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\SpotcolorsProxy.cs", 272, "Find");
			// The matches come back as a list of spot colours, decoded with the brokers.
			System.Collections.Generic.List<ISpotcolor> retVal = SpotcolorListMarshaller.Decode(in_.Reader, mConnectionHandler, mBrokers);
			mConnectionHandler.Free(in_);
			System.GC.KeepAlive(this);
			return retVal;
		}

		//-------------------------------------------------------------------------
		// Contains
		//
		public bool Contains(string name)
		{
			int size = (int)IPCConstants.ProxyHeaderSize;
			size += StringMarshaller.SizeOf(name);
			ByteStream out_ = mConnectionHandler.Allocate(size);
			IntMarshaller.Encode(out_.Writer, StubId, mConnectionHandler);
			ByteMarshaller.Encode(out_.Writer, mModuleId, mConnectionHandler);
			IntMarshaller.Encode(out_.Writer, (int)FunctionID.SPOTCOLORS_CONTAINS, mConnectionHandler);
			// The name is the only argument; the reply carries just a bool.
			StringMarshaller.Encode(out_.Writer, name, mConnectionHandler);
			ByteStream in_ = mConnectionHandler.Send(out_, true);
			Dus.Assert(in_ != null, "The connection was lost unexpectedly during method call but \'Spotcolors.Contains\' has a return value or out params!", "DUS",  "C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\SpotcolorsProxy.cs", 293, "Contains");
			bool retVal = BoolMarshaller.Decode(in_.Reader, mConnectionHandler);
			mConnectionHandler.Free(in_);
			System.GC.KeepAlive(this);
			return retVal;
		}

		//-------------------------------------------------------------------------
		// Get
		//
		public bool Get(string name, out ISpotcolor spotcolor)
		{
			int size = (int)IPCConstants.ProxyHeaderSize;
			size += StringMarshaller.SizeOf(name);
			ByteStream out_ = mConnectionHandler.Allocate(size);
			IntMarshaller.Encode(out_.Writer, StubId, mConnectionHandler);
			ByteMarshaller.Encode(out_.Writer, mModuleId, mConnectionHandler);
			IntMarshaller.Encode(out_.Writer, (int)FunctionID.SPOTCOLORS_GET, mConnectionHandler);
			StringMarshaller.Encode(out_.Writer, name, mConnectionHandler);
			ByteStream in_ = mConnectionHandler.Send(out_, true);
			Dus.Assert(in_ != null, "The connection was lost unexpectedly during method call but \'Spotcolors.Get\' has a return value or out params!", "DUS",  "C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\SpotcolorsProxy.cs", 314, "Get");
			// The bool is read before the spot colour, which follows it in the reply.
			bool retVal = BoolMarshaller.Decode(in_.Reader, mConnectionHandler);
			// The spot colour is assigned whatever the bool says, so callers should test the
			// return value before trusting it.
			spotcolor = SpotcolorMarshaller.Decode(in_.Reader, mConnectionHandler, mBrokers);
			mConnectionHandler.Free(in_);
			System.GC.KeepAlive(this);
			return retVal;
		}

		//-------------------------------------------------------------------------
		// GetFromLibrary
		//
		public bool GetFromLibrary(string name, string library, out ISpotcolor spotcolor)
		{
			int size = (int)IPCConstants.ProxyHeaderSize;
			size += StringMarshaller.SizeOf(name);
			size += StringMarshaller.SizeOf(library);
			ByteStream out_ = mConnectionHandler.Allocate(size);
			IntMarshaller.Encode(out_.Writer, StubId, mConnectionHandler);
			ByteMarshaller.Encode(out_.Writer, mModuleId, mConnectionHandler);
			IntMarshaller.Encode(out_.Writer, (int)FunctionID.SPOTCOLORS_GET_FROM_LIBRARY, mConnectionHandler);
			// The name is written before the library. Both are strings, so swapping the arguments
			// at a call site silently swaps their meaning on the wire.
			StringMarshaller.Encode(out_.Writer, name, mConnectionHandler);
			StringMarshaller.Encode(out_.Writer, library, mConnectionHandler);
			ByteStream in_ = mConnectionHandler.Send(out_, true);
			Dus.Assert(in_ != null, "The connection was lost unexpectedly during method call but \'Spotcolors.GetFromLibrary\' has a return value or out params!", "DUS",  "C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\SpotcolorsProxy.cs", 338, "GetFromLibrary");
			bool retVal = BoolMarshaller.Decode(in_.Reader, mConnectionHandler);
			// The reply has the same bool-then-spot-colour shape as Get.
			spotcolor = SpotcolorMarshaller.Decode(in_.Reader, mConnectionHandler, mBrokers);
			mConnectionHandler.Free(in_);
			System.GC.KeepAlive(this);
			return retVal;
		}

		//-------------------------------------------------------------------------
		// Update
		//
		public bool Update(ISpotcolor spotcolor)
		{
			int size = (int)IPCConstants.ProxyHeaderSize;
			size += SpotcolorMarshaller.SizeOf(spotcolor);
			ByteStream out_ = mConnectionHandler.Allocate(size);
			IntMarshaller.Encode(out_.Writer, StubId, mConnectionHandler);
			ByteMarshaller.Encode(out_.Writer, mModuleId, mConnectionHandler);
			IntMarshaller.Encode(out_.Writer, (int)FunctionID.SPOTCOLORS_UPDATE, mConnectionHandler);
			// The spot colour is encoded with the brokers, because it is an interface value rather
			// than a plain field.
			SpotcolorMarshaller.Encode(out_.Writer, spotcolor, mConnectionHandler, mBrokers);
			ByteStream in_ = mConnectionHandler.Send(out_, true);
			Dus.Assert(in_ != null, "The connection was lost unexpectedly during method call but \'Spotcolors.Update\' has a return value or out params!", "DUS",  "C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\SpotcolorsProxy.cs", 360, "Update");
			bool retVal = BoolMarshaller.Decode(in_.Reader, mConnectionHandler);
			mConnectionHandler.Free(in_);
			// Keeps the spot colour argument reachable until the reply has been read.
			System.GC.KeepAlive(spotcolor);
			System.GC.KeepAlive(this);
			return retVal;
		}

		//-------------------------------------------------------------------------
		// GetCopy
		//
		public bool GetCopy(string name, string library, out ISpotcolor spotcolor)
		{
			int size = (int)IPCConstants.ProxyHeaderSize;
			size += StringMarshaller.SizeOf(name);
			size += StringMarshaller.SizeOf(library);
			ByteStream out_ = mConnectionHandler.Allocate(size);
			IntMarshaller.Encode(out_.Writer, StubId, mConnectionHandler);
			ByteMarshaller.Encode(out_.Writer, mModuleId, mConnectionHandler);
			// Sends the same two strings, in the same order, as GetFromLibrary, but under its own
			// function id.
			IntMarshaller.Encode(out_.Writer, (int)FunctionID.SPOTCOLORS_GET_COPY, mConnectionHandler);
			StringMarshaller.Encode(out_.Writer, name, mConnectionHandler);
			StringMarshaller.Encode(out_.Writer, library, mConnectionHandler);
			ByteStream in_ = mConnectionHandler.Send(out_, true);
			Dus.Assert(in_ != null, "The connection was lost unexpectedly during method call but \'Spotcolors.GetCopy\' has a return value or out params!", "DUS",  "C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\SpotcolorsProxy.cs", 384, "GetCopy");
			bool retVal = BoolMarshaller.Decode(in_.Reader, mConnectionHandler);
			// The copy is decoded after the bool and assigned to the out parameter on every call
			// that gets a reply.
			spotcolor = SpotcolorMarshaller.Decode(in_.Reader, mConnectionHandler, mBrokers);
			mConnectionHandler.Free(in_);
			System.GC.KeepAlive(this);
			return retVal;
		}

		//-------------------------------------------------------------------------
		// Add
		//
		public bool Add(string name, Lab lab)
		{
			int size = (int)IPCConstants.ProxyHeaderSize;
			size += StringMarshaller.SizeOf(name);
			// The Lab value is sized with its own marshaller and added to the name's size and the
			// header.
			size += LabMarshaller.SizeOf(lab);
			ByteStream out_ = mConnectionHandler.Allocate(size);
			IntMarshaller.Encode(out_.Writer, StubId, mConnectionHandler);
			ByteMarshaller.Encode(out_.Writer, mModuleId, mConnectionHandler);
			IntMarshaller.Encode(out_.Writer, (int)FunctionID.SPOTCOLORS_ADD, mConnectionHandler);
			StringMarshaller.Encode(out_.Writer, name, mConnectionHandler);
			// The Lab value follows the name and is encoded with the brokers.
			LabMarshaller.Encode(out_.Writer, lab, mConnectionHandler, mBrokers);
			ByteStream in_ = mConnectionHandler.Send(out_, true);
			Dus.Assert(in_ != null, "The connection was lost unexpectedly during method call but \'Spotcolors.Add\' has a return value or out params!", "DUS",  "C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\SpotcolorsProxy.cs", 408, "Add");
			bool retVal = BoolMarshaller.Decode(in_.Reader, mConnectionHandler);
			mConnectionHandler.Free(in_);
			System.GC.KeepAlive(this);
			return retVal;
		}

		//-------------------------------------------------------------------------
		// Remove
		//
		public System.Collections.Generic.List<SpotcolorsRemoveResult> Remove(System.Collections.Generic.List<ISpotcolor> spotcolorList)
		{
			int size = (int)IPCConstants.ProxyHeaderSize;
			size += SpotcolorListMarshaller.SizeOf(spotcolorList);
			ByteStream out_ = mConnectionHandler.Allocate(size);
			IntMarshaller.Encode(out_.Writer, StubId, mConnectionHandler);
			ByteMarshaller.Encode(out_.Writer, mModuleId, mConnectionHandler);
			IntMarshaller.Encode(out_.Writer, (int)FunctionID.SPOTCOLORS_REMOVE, mConnectionHandler);
			// The whole list is encoded as one argument, after the header, with the same
			// marshaller that sized it.
			SpotcolorListMarshaller.Encode(out_.Writer, spotcolorList, mConnectionHandler, mBrokers);
			ByteStream in_ = mConnectionHandler.Send(out_, true);
			Dus.Assert(in_ != null, "The connection was lost unexpectedly during method call but \'Spotcolors.Remove\' has a return value or out params!", "DUS",  "C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\SpotcolorsProxy.cs", 429, "Remove");
			// Returns a list of remove results rather than a single value, decoded with the
			// brokers.
			System.Collections.Generic.List<SpotcolorsRemoveResult> retVal = SpotcolorsRemoveResultListMarshaller.Decode(in_.Reader, mConnectionHandler, mBrokers);
			mConnectionHandler.Free(in_);
			System.GC.KeepAlive(this);
			return retVal;
		}

		//-------------------------------------------------------------------------
		// Copy
		//
		public bool Copy(string oldname, string newname)
		{
			int size = (int)IPCConstants.ProxyHeaderSize;
			size += StringMarshaller.SizeOf(oldname);
			size += StringMarshaller.SizeOf(newname);
			ByteStream out_ = mConnectionHandler.Allocate(size);
			IntMarshaller.Encode(out_.Writer, StubId, mConnectionHandler);
			ByteMarshaller.Encode(out_.Writer, mModuleId, mConnectionHandler);
			IntMarshaller.Encode(out_.Writer, (int)FunctionID.SPOTCOLORS_COPY, mConnectionHandler);
			// The old name is written before the new name. Both are strings, so their order on the
			// wire is their only distinction.
			StringMarshaller.Encode(out_.Writer, oldname, mConnectionHandler);
			StringMarshaller.Encode(out_.Writer, newname, mConnectionHandler);
			ByteStream in_ = mConnectionHandler.Send(out_, true);
			Dus.Assert(in_ != null, "The connection was lost unexpectedly during method call but \'Spotcolors.Copy\' has a return value or out params!", "DUS",  "C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\SpotcolorsProxy.cs", 452, "Copy");
			bool retVal = BoolMarshaller.Decode(in_.Reader, mConnectionHandler);
			mConnectionHandler.Free(in_);
			System.GC.KeepAlive(this);
			return retVal;
		}

		//-------------------------------------------------------------------------
		// CreateTestChart
		//
		public bool CreateTestChart(string file, string spotcolorname, string cmset, string halftone, CMYKType cmyk, int step, string media, int width, int height)
		{
			// Nine arguments are sized and then encoded in parameter order: four strings, the CMYK
			// value, step, the media string, width and height. The order of the sizing does not
			// matter, but the encoding order must match the peer's decoding order.
			int size = (int)IPCConstants.ProxyHeaderSize;
			size += StringMarshaller.SizeOf(file);
			size += StringMarshaller.SizeOf(spotcolorname);
			size += StringMarshaller.SizeOf(cmset);
			size += StringMarshaller.SizeOf(halftone);
			size += CMYKTypeMarshaller.SizeOf(cmyk);
			size += IntMarshaller.SizeOf(step);
			size += StringMarshaller.SizeOf(media);
			size += IntMarshaller.SizeOf(width);
			size += IntMarshaller.SizeOf(height);
			ByteStream out_ = mConnectionHandler.Allocate(size);
			IntMarshaller.Encode(out_.Writer, StubId, mConnectionHandler);
			ByteMarshaller.Encode(out_.Writer, mModuleId, mConnectionHandler);
			IntMarshaller.Encode(out_.Writer, (int)FunctionID.SPOTCOLORS_CREATE_TEST_CHART, mConnectionHandler);
			StringMarshaller.Encode(out_.Writer, file, mConnectionHandler);
			StringMarshaller.Encode(out_.Writer, spotcolorname, mConnectionHandler);
			StringMarshaller.Encode(out_.Writer, cmset, mConnectionHandler);
			StringMarshaller.Encode(out_.Writer, halftone, mConnectionHandler);
			// The CMYK value is the only argument here encoded with the brokers; the rest use
			// plain string and int marshallers.
			CMYKTypeMarshaller.Encode(out_.Writer, cmyk, mConnectionHandler, mBrokers);
			IntMarshaller.Encode(out_.Writer, step, mConnectionHandler);
			StringMarshaller.Encode(out_.Writer, media, mConnectionHandler);
			IntMarshaller.Encode(out_.Writer, width, mConnectionHandler);
			IntMarshaller.Encode(out_.Writer, height, mConnectionHandler);
			ByteStream in_ = mConnectionHandler.Send(out_, true);
			Dus.Assert(in_ != null, "The connection was lost unexpectedly during method call but \'Spotcolors.CreateTestChart\' has a return value or out params!", "DUS",  "C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\SpotcolorsProxy.cs", 489, "CreateTestChart");
			// Only a bool comes back.
			bool retVal = BoolMarshaller.Decode(in_.Reader, mConnectionHandler);
			mConnectionHandler.Free(in_);
			System.GC.KeepAlive(this);
			return retVal;
		}

		//-------------------------------------------------------------------------
		// Subscribe
		//
		public void Subscribe(ISpotcolorLibraryListener listener)
		{
			int size = (int)IPCConstants.ProxyHeaderSize;
			size += SpotcolorLibraryListenerMarshaller.SizeOf(listener);
			ByteStream out_ = mConnectionHandler.Allocate(size);
			IntMarshaller.Encode(out_.Writer, StubId, mConnectionHandler);
			ByteMarshaller.Encode(out_.Writer, mModuleId, mConnectionHandler);
			IntMarshaller.Encode(out_.Writer, (int)FunctionID.SPOTCOLORS_SUBSCRIBE, mConnectionHandler);
			// The listener is encoded with the brokers. This call returns nothing, so its reply is
			// freed without being read.
			SpotcolorLibraryListenerMarshaller.Encode(out_.Writer, listener, mConnectionHandler, mBrokers);
			ByteStream in_ = mConnectionHandler.Send(out_, true);
			mConnectionHandler.Free(in_);
			// Keeps the listener reachable until the reply has been received.
			System.GC.KeepAlive(listener);
			System.GC.KeepAlive(this);
		}

		//-------------------------------------------------------------------------
		// Unsubscribe
		//
		public void Unsubscribe(ISpotcolorLibraryListener listener)
		{
			int size = (int)IPCConstants.ProxyHeaderSize;
			size += SpotcolorLibraryListenerMarshaller.SizeOf(listener);
			ByteStream out_ = mConnectionHandler.Allocate(size);
			IntMarshaller.Encode(out_.Writer, StubId, mConnectionHandler);
			ByteMarshaller.Encode(out_.Writer, mModuleId, mConnectionHandler);
			IntMarshaller.Encode(out_.Writer, (int)FunctionID.SPOTCOLORS_UNSUBSCRIBE, mConnectionHandler);
			// Same wire shape as Subscribe; only the function id differs.
			SpotcolorLibraryListenerMarshaller.Encode(out_.Writer, listener, mConnectionHandler, mBrokers);
			ByteStream in_ = mConnectionHandler.Send(out_, true);
			mConnectionHandler.Free(in_);
			// Keeps the listener reachable until the reply has been received, as Subscribe does.
			System.GC.KeepAlive(listener);
			System.GC.KeepAlive(this);
		}
	}

} // namespace Ixvera.IFace.Colori
