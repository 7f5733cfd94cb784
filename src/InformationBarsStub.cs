/*
 * Receives remote calls for an information bars object and runs them on Instance. Receive skips
 * the module byte, reads the function id, decodes the arguments and frees the request before
 * calling the instance. For methods with results, it sizes the reply by the encoded result and
 * writes the result into it. Void methods get an empty reply. REMOVE_REF lowers the stub's
 * reference count through the connection handler by the amount the proxy collected.
 */
using System;
using System.Collections.Generic;
using Ixvera.Proglibs.Dus;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori {
	
	internal class InformationBarsStub : IStub
	{
		/// <summary>
		/// Starts at 1 for the reference created with the stub. REMOVE_REF messages lower it.
		/// </summary>
		int mReferenceCount = 1;
		public int Id { get; }
		public object Key { get; }
		readonly byte mModuleId;
		internal IInformationBars Instance { get; }
		readonly ConnectionHandler mConnection;
		readonly IInterfaceBrokers mBrokers;

		internal InformationBarsStub(object key, int id, ConnectionHandler ch, IInterfaceBrokers brokers, IInformationBars instance)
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
				case FunctionID.INFORMATIONBARS__REMOVE_REF:
				{

					int referenceCount = IntMarshaller.Decode(data.Reader, ch);

					// The amount is the count the proxy accumulated, so several references are
					// dropped by one message.
					DecreaseReferenceCountLocked(referenceCount);

					returnedMessage = ch.Allocate(0);
					ch.Free(data);
					break;
				}
				case FunctionID.INFORMATIONBARS_GET_INFORMATION_BAR:
				{
	
					String informationBarName = Ixvera.Proglibs.Ipc2.StringMarshaller.Decode(data.Reader, ch);
					// The request is freed once the arguments are decoded, before Instance runs.
					ch.Free(data);
					GetInformationBarResult returnValue = Instance.GetInformationBar(informationBarName);
					int bufferSize = 0;
					// The reply holds only the result, so its size is exactly the result's encoded
					// size.
					bufferSize += GetInformationBarResultMarshaller.SizeOf(returnValue);
					returnedMessage = ch.Allocate(bufferSize);
					GetInformationBarResultMarshaller.Encode(returnedMessage.Writer, returnValue, ch, mBrokers);
	
					break;
				}
					
				case FunctionID.INFORMATIONBARS_ADD_INFORMATION_BAR:
				{
	
					InformationBar informationBar = InformationBarMarshaller.Decode(data.Reader, ch, mBrokers);
					ch.Free(data);
					AddBarResult returnValue = Instance.AddInformationBar(informationBar);
					int bufferSize = 0;
					bufferSize += AddBarResultMarshaller.SizeOf(returnValue);
					returnedMessage = ch.Allocate(bufferSize);
					AddBarResultMarshaller.Encode(returnedMessage.Writer, returnValue, ch, mBrokers);
	
					break;
				}
					
				case FunctionID.INFORMATIONBARS_UPDATE_INFORMATION_BAR:
				{
	
					InformationBar informationBar = InformationBarMarshaller.Decode(data.Reader, ch, mBrokers);
					ch.Free(data);
					BarResultType returnValue = Instance.UpdateInformationBar(informationBar);
					int bufferSize = 0;
					bufferSize += BarResultTypeMarshaller.SizeOf(returnValue);
					returnedMessage = ch.Allocate(bufferSize);
					// The enum result is encoded without brokers.
					BarResultTypeMarshaller.Encode(returnedMessage.Writer, returnValue, ch);
	
					break;
				}
					
				case FunctionID.INFORMATIONBARS_REMOVE_INFORMATION_BARS:
				{
	
					List<int> barsToRemove = BarIdListMarshaller.Decode(data.Reader, ch, mBrokers);
					ch.Free(data);
					List<BarResultType> returnValue = Instance.RemoveInformationBars(barsToRemove);
					int bufferSize = 0;
					bufferSize += BarResultTypeListMarshaller.SizeOf(returnValue);
					returnedMessage = ch.Allocate(bufferSize);
					BarResultTypeListMarshaller.Encode(returnedMessage.Writer, returnValue, ch, mBrokers);
	
					break;
				}
					
				case FunctionID.INFORMATIONBARS_SUBSCRIBE:
				{
	
					// On the server side this yields a proxy for the caller's listener, so the
					// instance's later calls to it travel back over the connection.
					IInformationBarListener informationBarListener = InformationBarListenerMarshaller.Decode(data.Reader, ch, mBrokers);
					ch.Free(data);
					Instance.Subscribe(informationBarListener);
					int bufferSize = 0;
					// Subscribe returns nothing, so the reply is an empty buffer.
					returnedMessage = ch.Allocate(bufferSize);
	
					break;
				}
					
				case FunctionID.INFORMATIONBARS_UNSUBSCRIBE:
				{
	
					// Decoded the same way as in Subscribe: the handler gets or creates a proxy
					// for the given stub id.
					IInformationBarListener informationBarListener = InformationBarListenerMarshaller.Decode(data.Reader, ch, mBrokers);
					ch.Free(data);
					Instance.Unsubscribe(informationBarListener);
					int bufferSize = 0;
					returnedMessage = ch.Allocate(bufferSize);
	
					break;
				}
					
				default:
					// An unknown function id is fatal, and returnedMessage stays null.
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
			// Example: a count of 2 with an amount of 2 returns 0. The assert catches a count that
			// falls below zero.
			mReferenceCount -= amount;
			Dus.Assert(mReferenceCount >= 0, "Negative reference count");
			return mReferenceCount;
		}

		void DecreaseReferenceCountLocked(int amount)
		{
			mConnection.DecreaseStubReferenceCount(this, amount, typeof(IInformationBars));
		}
	}
}
