namespace Ixvera.IFace.Colori
{
	internal class CMSetsProxy : ICMSets, Ixvera.Proglibs.Ipc2.IProxy
	{
		/// <summary>
		/// Set once under lock by ReleaseReferences, which stops both a second release and the
		/// finalizer from sending another remove-ref.
		/// </summary>
		private bool mDisposed;
		private Ixvera.Proglibs.Ipc2.ConnectionHandler mConnectionHandler;
		private readonly IInterfaceBrokers mBrokers;
		/// <summary>
		/// Looked up once in the constructor and written as the second field of every request.
		/// </summary>
		private byte mModuleId;

		/// <summary>
		/// Id of the stub on the other side: the first field of every request and the key passed to
		/// RemoveProxy on release.
		/// </summary>
		public int StubId { get; }

		/// <summary>
		/// Number of references this proxy holds on the remote stub; it starts at 1 for the
		/// reference that created it and is handed back in full on release.
		/// </summary>
		private int mReferenceCount = 1;

		/// <summary>
		/// Stores the connection and brokers and fetches the module id once, so no call looks it up
		/// again.
		/// </summary>
		internal CMSetsProxy(int stubId, Ixvera.Proglibs.Ipc2.ConnectionHandler connectionHandler, IInterfaceBrokers brokers)
		{
			StubId = stubId;
			mConnectionHandler = connectionHandler;
			mBrokers = brokers;
			mModuleId = mConnectionHandler.GetModuleId("colori");
		}

		/// <summary>
		/// Does its work only if the object is collected without ReleaseReferences having been
		/// called.
		/// </summary>
		~CMSetsProxy()
		{
			// The try/catch keeps any exception, such as one from scheduling the task, off the
			// finalizer thread, where an unhandled exception ends the process.
			try
			{
				if (!mDisposed)
				{
					// Run on the thread pool, so the finalizer thread never waits for the peer's reply.
					System.Threading.Tasks.Task.Run(ReleaseReferences);
				}
			}
			catch (System.Exception ) { }
		}

		/// <summary>
		/// Hands back every reference this proxy holds in one message, and returns at once if the
		/// proxy was already released.
		/// </summary>
		public void ReleaseReferences()
		{
			// Checking and setting the flag under one lock lets only the first caller go on,
			// whether that is the finalizer task or an explicit call.
			lock (this)
			{
				if (mDisposed) return;
				mDisposed = true;
			}
			// The proxy is unregistered even when disconnected, so a later decode of the same id
			// builds a new proxy.
			// Before the count is read: the handler raises a reused proxy's count under its own lock,
			// which RemoveProxy takes, so no reference joins the count after it is sent.
			mConnectionHandler.RemoveProxy(StubId);

			// Without a connection the remote count is not sent and the method ends here.
			if (mConnectionHandler.IsConnected)
			{

				// 4-byte stub id + 1-byte module id + 4-byte function id + 4-byte count = 13.
				const int size = 13;
				var sendBuffer = mConnectionHandler.Allocate(size);
				Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(sendBuffer.Writer, StubId, mConnectionHandler);
				Ixvera.Proglibs.Ipc2.ByteMarshaller.Encode(sendBuffer.Writer, mModuleId, mConnectionHandler);
				Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(sendBuffer.Writer, (int)FunctionID.CMSETS__REMOVE_REF, mConnectionHandler);
				// The whole count goes in one message: a proxy used three times sends 3, and the
				// stub lowers its count by 3.
				Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(sendBuffer.Writer, mReferenceCount, mConnectionHandler);
				var receive = mConnectionHandler.Send(sendBuffer, true);

				// The reply carries no data and is only freed.
				mConnectionHandler.Free(receive);
			}
		}

		/// <summary>
		/// Adds one to the count that ReleaseReferences later sends.
		/// </summary>
		public void IncreaseReferenceCount()
		{
			lock (this)
			{
				mReferenceCount++;
			}
		}

		/// <summary>
		/// Sends the listener in its marshalled form after the 9-byte header; the reply holds no
		/// data.
		/// </summary>
		public void SubscribeCMSetsListener(ICMSetsListener listener)
		{
			// Header: 4-byte stub id, 1-byte module id and 4-byte function id; each argument's
			// SizeOf is added on top.
			int sendBufferSize = 9;
			sendBufferSize += CMSetsListenerMarshaller.SizeOf(listener);
			var sendBuffer = mConnectionHandler.Allocate(sendBufferSize);

			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(sendBuffer.Writer, StubId, mConnectionHandler);

			Ixvera.Proglibs.Ipc2.ByteMarshaller.Encode(sendBuffer.Writer, mModuleId, mConnectionHandler);

			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(sendBuffer.Writer, (int)FunctionID.CMSETS_SUBSCRIBE_CM_SETS_LISTENER, mConnectionHandler);

			 CMSetsListenerMarshaller.Encode(sendBuffer.Writer, listener, mConnectionHandler, mBrokers); 

			// The reply is freed even though subscribe returns nothing, so the handler gets its
			// buffer back.
			var receiveBuffer = mConnectionHandler.Send(sendBuffer, true);

			mConnectionHandler.Free(receiveBuffer);

			// Keeps the listener reachable until Send has returned.
			System.GC.KeepAlive(listener);
			// Keeps this proxy reachable to the end of the call, so its finalizer cannot release
			// the remote references while the request is in flight.
			System.GC.KeepAlive(this);
		}

		/// <summary>
		/// Same request shape as subscribe; only the function id differs.
		/// </summary>
		public void UnsubscribeCMSetsListener(ICMSetsListener listener)
		{
			int sendBufferSize = 9;
			sendBufferSize += CMSetsListenerMarshaller.SizeOf(listener);
			var sendBuffer = mConnectionHandler.Allocate(sendBufferSize);

			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(sendBuffer.Writer, StubId, mConnectionHandler);

			Ixvera.Proglibs.Ipc2.ByteMarshaller.Encode(sendBuffer.Writer, mModuleId, mConnectionHandler);

			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(sendBuffer.Writer, (int)FunctionID.CMSETS_UNSUBSCRIBE_CM_SETS_LISTENER, mConnectionHandler);

			 CMSetsListenerMarshaller.Encode(sendBuffer.Writer, listener, mConnectionHandler, mBrokers); 

			var receiveBuffer = mConnectionHandler.Send(sendBuffer, true);

			mConnectionHandler.Free(receiveBuffer);

			System.GC.KeepAlive(listener);
			System.GC.KeepAlive(this);
		}

		/// <summary>
		/// Header-only request; the reply is a name list decoded with NameListMarshaller.
		/// </summary>
		public System.Collections.Generic.List<string> GetNames()
		{
			int sendBufferSize = 9;
			var sendBuffer = mConnectionHandler.Allocate(sendBufferSize);

			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(sendBuffer.Writer, StubId, mConnectionHandler);


			Ixvera.Proglibs.Ipc2.ByteMarshaller.Encode(sendBuffer.Writer, mModuleId, mConnectionHandler);


			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(sendBuffer.Writer, (int)FunctionID.CMSETS_GET_NAMES, mConnectionHandler);



			var receiveBuffer = mConnectionHandler.Send(sendBuffer, true);
			// The assert message ties a null reply to a connection lost mid-call; a method with a
			// result cannot go on, so the check comes before decoding.
			Ixvera.Proglibs.Dus.Dus.Assert(receiveBuffer != null, "The connection was lost unexpectedly during method call but 'CMSets.GetNames' has a return value or out params!", "DUS",
				"C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\CMSetsProxy.cs", 131, "GetNames");

			var info = NameListMarshaller.Decode(receiveBuffer.Reader, mConnectionHandler, mBrokers);

			// Freed only after decoding, since the list is read from this buffer.
			mConnectionHandler.Free(receiveBuffer);

			// KeepAlive comes after the last use of the reply, so the proxy stays alive through
			// decoding as well.
			System.GC.KeepAlive(this);
			return info;
		}
		/// <summary>
		/// Sends the filter string and returns the name list that the remote Find produces.
		/// </summary>
		public System.Collections.Generic.List<string> Find(string filter)
		{
			int sendBufferSize = 9;
			sendBufferSize += Ixvera.Proglibs.Ipc2.StringMarshaller.SizeOf(filter);
			var sendBuffer = mConnectionHandler.Allocate(sendBufferSize);

			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(sendBuffer.Writer, StubId, mConnectionHandler);


			Ixvera.Proglibs.Ipc2.ByteMarshaller.Encode(sendBuffer.Writer, mModuleId, mConnectionHandler);


			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(sendBuffer.Writer, (int)FunctionID.CMSETS_FIND, mConnectionHandler);


			Ixvera.Proglibs.Ipc2.StringMarshaller.Encode(sendBuffer.Writer, filter, mConnectionHandler);

			var receiveBuffer = mConnectionHandler.Send(sendBuffer, true);
			Ixvera.Proglibs.Dus.Dus.Assert(receiveBuffer != null, "The connection was lost unexpectedly during method call but 'CMSets.Find' has a return value or out params!", "DUS",
				"C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\CMSetsProxy.cs", 152, "Find");

			var result = NameListMarshaller.Decode(receiveBuffer.Reader, mConnectionHandler, mBrokers);

			mConnectionHandler.Free(receiveBuffer);

			System.GC.KeepAlive(this);
			return result;
		}

		/// <summary>
		/// The reply is a single bool decoded with BoolMarshaller.
		/// </summary>
		public bool Contains(string name)
		{
			int sendBufferSize = 9;
			sendBufferSize += Ixvera.Proglibs.Ipc2.StringMarshaller.SizeOf(name);
			var sendBuffer = mConnectionHandler.Allocate(sendBufferSize);

			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(sendBuffer.Writer, StubId, mConnectionHandler);


			Ixvera.Proglibs.Ipc2.ByteMarshaller.Encode(sendBuffer.Writer, mModuleId, mConnectionHandler);


			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(sendBuffer.Writer, (int)FunctionID.CMSETS_CONTAINS, mConnectionHandler);


			Ixvera.Proglibs.Ipc2.StringMarshaller.Encode(sendBuffer.Writer, name, mConnectionHandler);

			var receiveBuffer = mConnectionHandler.Send(sendBuffer, true);
			Ixvera.Proglibs.Dus.Dus.Assert(receiveBuffer != null, "The connection was lost unexpectedly during method call but 'CMSets.Contains' has a return value or out params!", "DUS",
				"C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\CMSetsProxy.cs", 173, "Contains");

			var result = Ixvera.Proglibs.Ipc2.BoolMarshaller.Decode(receiveBuffer.Reader, mConnectionHandler);

			mConnectionHandler.Free(receiveBuffer);

			System.GC.KeepAlive(this);
			return result;
		}
		/// <summary>
		/// The reply holds an ICMSet reference, resolved by CMSetMarshaller on this connection.
		/// </summary>
		public ICMSet Get(string name)
		{
			int sendBufferSize = 9;
			sendBufferSize += Ixvera.Proglibs.Ipc2.StringMarshaller.SizeOf(name);
			var sendBuffer = mConnectionHandler.Allocate(sendBufferSize);

			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(sendBuffer.Writer, StubId, mConnectionHandler);


			Ixvera.Proglibs.Ipc2.ByteMarshaller.Encode(sendBuffer.Writer, mModuleId, mConnectionHandler);


			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(sendBuffer.Writer, (int)FunctionID.CMSETS_GET, mConnectionHandler);


			Ixvera.Proglibs.Ipc2.StringMarshaller.Encode(sendBuffer.Writer, name, mConnectionHandler);

			var receiveBuffer = mConnectionHandler.Send(sendBuffer, true);
			Ixvera.Proglibs.Dus.Dus.Assert(receiveBuffer != null, "The connection was lost unexpectedly during method call but 'CMSets.Get' has a return value or out params!", "DUS",
				"C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\CMSetsProxy.cs", 194, "Get");

			// Decoded before Free, since the reference is read from the reply.
			var set = CMSetMarshaller.Decode(receiveBuffer.Reader, mConnectionHandler, mBrokers);

			mConnectionHandler.Free(receiveBuffer);

			System.GC.KeepAlive(this);
			return set;
		}

		/// <summary>
		/// The name is written before the profile list, and CMSetsStub reads them in that same
		/// order, so swapping them breaks decoding.
		/// </summary>
		public bool Add(string name, System.Collections.Generic.List<string> profiles)
		{
			int sendBufferSize = 9;
			sendBufferSize += Ixvera.Proglibs.Ipc2.StringMarshaller.SizeOf(name);
			// Buffer size is 9 + the name size + the list size, matching the five writes below.
			sendBufferSize += NameListMarshaller.SizeOf(profiles);
			var sendBuffer = mConnectionHandler.Allocate(sendBufferSize);

			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(sendBuffer.Writer, StubId, mConnectionHandler);


			Ixvera.Proglibs.Ipc2.ByteMarshaller.Encode(sendBuffer.Writer, mModuleId, mConnectionHandler);


			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(sendBuffer.Writer, (int)FunctionID.CMSETS_ADD, mConnectionHandler);


			Ixvera.Proglibs.Ipc2.StringMarshaller.Encode(sendBuffer.Writer, name, mConnectionHandler);


			 NameListMarshaller.Encode(sendBuffer.Writer, profiles, mConnectionHandler, mBrokers); 

			var receiveBuffer = mConnectionHandler.Send(sendBuffer, true);
			// Same null-reply check as the other methods with a result.
			Ixvera.Proglibs.Dus.Dus.Assert(receiveBuffer != null, "The connection was lost unexpectedly during method call but 'CMSets.Add' has a return value or out params!", "DUS",
				"C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\CMSetsProxy.cs", 217, "Add");

			var result = Ixvera.Proglibs.Ipc2.BoolMarshaller.Decode(receiveBuffer.Reader, mConnectionHandler);

			mConnectionHandler.Free(receiveBuffer);

			System.GC.KeepAlive(this);
			return result;
		}

		/// <summary>
		/// Removes by name and returns the remote bool result unchanged.
		/// </summary>
		public bool Remove(string name)
		{
			int sendBufferSize = 9;
			sendBufferSize += Ixvera.Proglibs.Ipc2.StringMarshaller.SizeOf(name);
			var sendBuffer = mConnectionHandler.Allocate(sendBufferSize);

			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(sendBuffer.Writer, StubId, mConnectionHandler);


			Ixvera.Proglibs.Ipc2.ByteMarshaller.Encode(sendBuffer.Writer, mModuleId, mConnectionHandler);


			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(sendBuffer.Writer, (int)FunctionID.CMSETS_REMOVE, mConnectionHandler);


			Ixvera.Proglibs.Ipc2.StringMarshaller.Encode(sendBuffer.Writer, name, mConnectionHandler);

			var receiveBuffer = mConnectionHandler.Send(sendBuffer, true);
			Ixvera.Proglibs.Dus.Dus.Assert(receiveBuffer != null, "The connection was lost unexpectedly during method call but 'CMSets.Remove' has a return value or out params!", "DUS",
				"C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\CMSetsProxy.cs", 238, "Remove");

			var result = Ixvera.Proglibs.Ipc2.BoolMarshaller.Decode(receiveBuffer.Reader, mConnectionHandler);

			mConnectionHandler.Free(receiveBuffer);

			System.GC.KeepAlive(this);
			return result;
		}

		/// <summary>
		/// Old name, then new name, in the order the stub decodes them.
		/// </summary>
		public bool Rename(string oldname, string newname)
		{
			int sendBufferSize = 9;
			sendBufferSize += Ixvera.Proglibs.Ipc2.StringMarshaller.SizeOf(oldname);
			sendBufferSize += Ixvera.Proglibs.Ipc2.StringMarshaller.SizeOf(newname);
			var sendBuffer = mConnectionHandler.Allocate(sendBufferSize);

			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(sendBuffer.Writer, StubId, mConnectionHandler);


			Ixvera.Proglibs.Ipc2.ByteMarshaller.Encode(sendBuffer.Writer, mModuleId, mConnectionHandler);


			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(sendBuffer.Writer, (int)FunctionID.CMSETS_RENAME, mConnectionHandler);


			Ixvera.Proglibs.Ipc2.StringMarshaller.Encode(sendBuffer.Writer, oldname, mConnectionHandler);


			Ixvera.Proglibs.Ipc2.StringMarshaller.Encode(sendBuffer.Writer, newname, mConnectionHandler);

			var receiveBuffer = mConnectionHandler.Send(sendBuffer, true);
			Ixvera.Proglibs.Dus.Dus.Assert(receiveBuffer != null, "The connection was lost unexpectedly during method call but 'CMSets.Rename' has a return value or out params!", "DUS",
				"C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\CMSetsProxy.cs", 261, "Rename");

			var result = Ixvera.Proglibs.Ipc2.BoolMarshaller.Decode(receiveBuffer.Reader, mConnectionHandler);

			mConnectionHandler.Free(receiveBuffer);

			System.GC.KeepAlive(this);
			return result;
		}

		/// <summary>
		/// Same layout as Rename with the copy function id; the reply is a bool.
		/// </summary>
		public bool Copy(string oldname, string newname)
		{
			int sendBufferSize = 9;
			sendBufferSize += Ixvera.Proglibs.Ipc2.StringMarshaller.SizeOf(oldname);
			sendBufferSize += Ixvera.Proglibs.Ipc2.StringMarshaller.SizeOf(newname);
			var sendBuffer = mConnectionHandler.Allocate(sendBufferSize);

			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(sendBuffer.Writer, StubId, mConnectionHandler);


			Ixvera.Proglibs.Ipc2.ByteMarshaller.Encode(sendBuffer.Writer, mModuleId, mConnectionHandler);


			Ixvera.Proglibs.Ipc2.IntMarshaller.Encode(sendBuffer.Writer, (int)FunctionID.CMSETS_COPY, mConnectionHandler);


			Ixvera.Proglibs.Ipc2.StringMarshaller.Encode(sendBuffer.Writer, oldname, mConnectionHandler);


			Ixvera.Proglibs.Ipc2.StringMarshaller.Encode(sendBuffer.Writer, newname, mConnectionHandler);

			var receiveBuffer = mConnectionHandler.Send(sendBuffer, true);
			Ixvera.Proglibs.Dus.Dus.Assert(receiveBuffer != null, "The connection was lost unexpectedly during method call but 'CMSets.Copy' has a return value or out params!", "DUS",
				"C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\CMSetsProxy.cs", 284, "Copy");

			var result = Ixvera.Proglibs.Ipc2.BoolMarshaller.Decode(receiveBuffer.Reader, mConnectionHandler);

			mConnectionHandler.Free(receiveBuffer);

			System.GC.KeepAlive(this);
			return result;
		}
	}
}
