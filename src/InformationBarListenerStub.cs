/*
 * Receives calls aimed at a local information bar listener and runs them on Instance. Receive
 * skips the module byte, reads the function id, decodes the argument and frees the request. It
 * then calls the listener and answers with an empty reply. A REMOVE_REF message instead lowers the
 * stub's count through the connection handler.
 */
using System.Collections.Generic;
using Ixvera.Proglibs.Dus;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori {
	internal class InformationBarListenerStub : IStub
	{
		/// <summary>
		/// Starts at 1 for the reference created with the stub. REMOVE_REF messages lower it by the
		/// count the proxy collected.
		/// </summary>
		int mReferenceCount = 1;
		public int Id { get; }
		public object Key { get; }
		readonly byte mModuleId;
		internal IInformationBarListener Instance { get; }
		readonly ConnectionHandler mConnection;
		readonly IInterfaceBrokers mBrokers;

		internal InformationBarListenerStub(object key, int id, ConnectionHandler ch, IInterfaceBrokers brokers, IInformationBarListener instance)
		{
			mModuleId = ch.GetModuleId("colori");
			Key = key;
			Id = id;
			mConnection = ch;
			mBrokers = brokers;
			Instance = instance;
		}

		public bool LogCall(int methodId) {
			// Every method id is reported as one to log.
			return true;
		}

		public ByteStream Receive(ByteStream data, ConnectionHandler ch)
		{
			ByteStream returnedMessage = null;

			// The module byte is read and discarded so the reader moves on to the function id.
			ByteMarshaller.Decode(data.Reader, ch);
			int functionId = IntMarshaller.Decode(data.Reader, ch);
			FunctionID methodID = (FunctionID) functionId;

			switch (methodID)
			{
				case FunctionID.INFORMATIONBARLISTENER__REMOVE_REF:
				{

					int referenceCount = IntMarshaller.Decode(data.Reader, ch);

					DecreaseReferenceCountLocked(referenceCount);

					returnedMessage = ch.Allocate(0);
					ch.Free(data);
					break;
				}
				case FunctionID.INFORMATIONBARLISTENER_INFORMATION_BAR_CHANGED:
				{
	
					InformationBar changedBar = InformationBarMarshaller.Decode(data.Reader, ch, mBrokers);
					// The request is freed as soon as the argument is decoded, before the listener
					// code runs.
					ch.Free(data);
					Instance.InformationBarChanged(changedBar);
					// Listener methods have no result, so the reply is an empty buffer.
					int bufferSize = 0;
					returnedMessage = ch.Allocate(bufferSize);
	
					break;
				}
					
				case FunctionID.INFORMATIONBARLISTENER_INFORMATION_BARS_ADDED:
				{
	
					List<InformationBar> addedBars = InformationBarListMarshaller.Decode(data.Reader, ch, mBrokers);
					ch.Free(data);
					Instance.InformationBarsAdded(addedBars);
					int bufferSize = 0;
					returnedMessage = ch.Allocate(bufferSize);
	
					break;
				}
					
				case FunctionID.INFORMATIONBARLISTENER_INFORMATION_BARS_REMOVED:
				{
	
					List<InformationBar> removedBars = InformationBarListMarshaller.Decode(data.Reader, ch, mBrokers);
					ch.Free(data);
					Instance.InformationBarsRemoved(removedBars);
					int bufferSize = 0;
					returnedMessage = ch.Allocate(bufferSize);
	
					break;
				}
					
				default:
					// An id this interface does not know ends in Dus.Fatal, and returnedMessage
					// stays null.
					Dus.Fatal("Unsupported method: " + functionId);
					break;
			}

			return returnedMessage;
		}

		public void IncreaseReferenceCount()
		{
			mReferenceCount++;
		}

		public int DecreaseReferenceCount(int amount)
		{
			// Example: a count of 3 with an amount of 3 leaves 0. A count that would go below zero
			// trips the assert.
			mReferenceCount -= amount;
			Dus.Assert(mReferenceCount >= 0, "Negative reference count");
			return mReferenceCount;
		}

		void DecreaseReferenceCountLocked(int amount)
		{
			// The decrease goes through the connection handler, together with the interface type,
			// instead of calling DecreaseReferenceCount directly.
			mConnection.DecreaseStubReferenceCount(this, amount, typeof(IInformationBarListener));
		}
	}
}
