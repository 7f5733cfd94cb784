using System;
using System.Collections.Generic;

using Ixvera.Proglibs.Ipc2;
using Ixvera.Proglibs.Dus;


namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// On the server, the stub implementation corresponding to ColorBarsProxy.cs
    /// </summary>
    internal class ColorBarsStub : IStub
    {
        /// <summary>
        /// The ID the proxy addresses; it is unique per connection.
        /// </summary>
        public int Id { get; private set; }
        public object Key { get; private set; }

        /// <summary>
        /// The server-side object that every decoded call is forwarded to.
        /// </summary>
        internal IColorBars Instance { get; private set; }

        /// <summary>
        /// Our count of the number of proxies and stubs we expect to hear from.
        /// </summary>
        private int  mReferenceCount    = 1;
        private readonly byte mModuleId;
        private readonly ConnectionHandler mConnection;
        private readonly IInterfaceBrokers mBrokers;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="key">Opaque pointer to the real object. Paraphrased from Ipc.h of interface colori:
        /// <para>The same key can give rise to multiple stubs. X-tremely useful when you want to transfer live objects
        /// such as observers.
        /// In some use cases this argument will be used exclusively (read: it's an opaque pointer, see the callback Make-method
        /// in IpcCsharpHandler.cs)). This goes for the transfer of raw native objects, as well as
        /// some adapter/wrapper cases.</para>
        /// </param>
        /// <param name="id">The per "ch with server", unique ID of this object. The ID is supplied by the proxy.</param>
        /// <param name="ch">The connection handler.</param>
        /// <param name="brokers">Links across interfaces.</param>
        /// <param name="instance">Corresponding C# implementation.</param>
        internal ColorBarsStub(object key, int id, ConnectionHandler ch, IInterfaceBrokers brokers, IColorBars instance)
        {
            // Read from the handler once, so this matches the module ID the proxy writes.
            mModuleId = ch.GetModuleId(Defines.ModuleName);
            Key = key;
            Id = id;
            mConnection = ch;
            mBrokers    = brokers;
            Instance = instance;
        } // ColorBarsStub
        
        /// <summary>
        /// Log it or not?
        /// </summary>
        /// <param name="methodId">ID of the method to be tested for logging</param>
        public bool LogCall(int methodId)
        {
            // Every method of this stub is logged.
            return true;
        }  // LogCall

        /// <summary>
        /// Receives and handles a function-call message from mConnection, by making the
        /// corresponding call on mInstance and sending back a return message.
        /// </summary>
        /// <param name="data">The data from the message.</param>
        /// <param name="ch">>The ch handler this object is connected to.</param>
        /// <returns> The answer stream, which is to be freed by the caller.</returns>
        public ByteStream Receive(ByteStream data, ConnectionHandler ch)
        {
            // Stays null only on the default branch, after the fatal report.
            ByteStream answer   = null;

            // The stub ID was already consumed by the connection to route here; this skips the
            // module byte, which is not used.
            ByteMarshaller.Decode(data.Reader, ch);
            int rawMethodId     = IntMarshaller.Decode(data.Reader, ch);

            // Any int casts; values with no matching case end in the default branch.
            FunctionID methodId = (FunctionID)rawMethodId;

            switch(methodId)
            {
                case FunctionID.COLORBARS__REMOVE_REF:
                {
                    // The count the proxy had gathered, removed in one step.
                    int amount = IntMarshaller.Decode(data.Reader, ch);
                    // Goes through the connection handler, which may drop the stub when the count
                    // reaches zero.
                    DecreaseReferenceCountLocked(amount);
                    // An empty reply still answers the proxy, which waits for it.
                    answer     = ch.Allocate(0);

                    // Freed after decoding, since the amount is read from data.
                    ch.Free(data);
                    break;
                } // case COLORBARS__REMOVE_REF

                case FunctionID.COLORBARS_GET_COLOR_BAR:
                {
                    string colorBarName = StringMarshaller.Decode(data.Reader, ch);
                    // Freed before calling Instance, so the request buffer is not held during a
                    // possibly long call.
                    ch.Free(data);
                    GetColorBarResult getColorBarResult = Instance.GetColorBar(colorBarName);

                    // Results have no header; the reply holds only the encoded value.
                    int answerSize = 0;
                    answerSize += GetColorBarResultMarshaller.SizeOf(getColorBarResult);
                    answer = ch.Allocate(answerSize);
                    GetColorBarResultMarshaller.Encode(answer.Writer, getColorBarResult, ch, mBrokers);
                    break;
                } // case COLORBARS_GET_COLOR_BAR

                case FunctionID.COLORBARS_PARSE_COLOR_BAR:
                {
                    string path = StringMarshaller.Decode(data.Reader, ch);
                    ch.Free(data);
                    ParseColorBarResult parseColorBarResult = Instance.ParseColorBar(path);

                    int answerSize = 0;
                    answerSize += ParseColorBarResultMarshaller.SizeOf(parseColorBarResult);
                    answer = ch.Allocate(answerSize);
                    ParseColorBarResultMarshaller.Encode(answer.Writer, parseColorBarResult, ch, mBrokers);
                    break;
                } // case COLORBARS_PARSE_COLOR_BAR

                case FunctionID.COLORBARS_ADD_COLOR_BAR:
                {
                    // Decoded fully before data is freed.
                    ColorBar colorBar = ColorBarMarshaller.Decode(data.Reader, ch, mBrokers);
                    ch.Free(data);
                    AddBarResult addBarResult = Instance.AddColorBar(colorBar);

                    int answerSize = 0;
                    answerSize += AddBarResultMarshaller.SizeOf(addBarResult);
                    answer = ch.Allocate(answerSize);
                    AddBarResultMarshaller.Encode(answer.Writer, addBarResult, ch, mBrokers);
                    break;
                } // case COLORBARS_ADD_COLOR_BAR

                case FunctionID.COLORBARS_UPDATE_COLOR_BAR:
                {
                    ColorBar colorBar = ColorBarMarshaller.Decode(data.Reader, ch, mBrokers);
                    ch.Free(data);
                    BarResultType barResultType = Instance.UpdateColorBar(colorBar);

                    int answerSize = 0;
                    answerSize += BarResultTypeMarshaller.SizeOf(barResultType);
                    answer = ch.Allocate(answerSize);
                    BarResultTypeMarshaller.Encode(answer.Writer, barResultType, ch);
                    break;
                } // case COLORBARS_UPDATE_COLOR_BAR

                case FunctionID.COLORBARS_REMOVE_COLOR_BARS:
                {
                    // Passed through unchecked; an empty list gives an empty result list.
                    List<int> barsToRemove = BarIdListMarshaller.Decode(data.Reader, ch, mBrokers);
                    ch.Free(data);
                    List<BarResultType> barResultTypeList = Instance.RemoveColorBars(barsToRemove);

                    int answerSize = 0;
                    answerSize += BarResultTypeListMarshaller.SizeOf(barResultTypeList);
                    answer = ch.Allocate(answerSize);
                    BarResultTypeListMarshaller.Encode(answer.Writer, barResultTypeList, ch, mBrokers);
                    break;
                } // case COLORBARS_REMOVE_COLOR_BARS

                case FunctionID.COLORBARS_EXPORT_COLOR_BAR:
                {
                    int colorBar = IntMarshaller.Decode(data.Reader, ch);
                    ch.Free(data);
                    ExportColorBarResult exportColorBarResult = Instance.ExportColorBar(colorBar);

                    int answerSize = 0;
                    answerSize += ExportColorBarResultMarshaller.SizeOf(exportColorBarResult);
                    answer = ch.Allocate(answerSize);
                    ExportColorBarResultMarshaller.Encode(answer.Writer, exportColorBarResult, ch, mBrokers);
                    break;
                } // case COLORBARS_EXPORT_COLOR_BAR

                case FunctionID.COLORBARS_SUBSCRIBE:
                {
                    // On the server this yields a proxy for the client's listener, shared per ID
                    // through GetOrCreateProxy.
                    IColorBarListener listener = ColorBarListenerMarshaller.Decode(data.Reader, ch, mBrokers);
                    ch.Free(data);
                    Instance.Subscribe(listener);

                    int answerSize = 0;
                    // Empty reply, so the client can tell that the subscription finished.
                    answer = ch.Allocate(answerSize);
                    break;
                } // case COLORBARS_SUBSCRIBE

                case FunctionID.COLORBARS_UNSUBSCRIBE:
                {
                    // Resolves to the same proxy as at Subscribe only if that proxy has not been
                    // released in the meantime.
                    IColorBarListener listener = ColorBarListenerMarshaller.Decode(data.Reader, ch, mBrokers);
                    ch.Free(data);
                    Instance.Unsubscribe(listener);

                    int answerSize = 0;
                    answer = ch.Allocate(answerSize);
                    break;
                } // case COLORBARS_UNSUBSCRIBE

                default:
                {
                    // Unknown method IDs are reported as fatal; answer stays null.
                    Dus.Fatal("Unsupported method: " + rawMethodId);
                    break;
                }
            } // switch()

            return answer;
        } // Receive

        /// <summary>
        /// Increase reference count
        /// </summary>
        public void IncreaseReferenceCount()
        {
            // No lock here, unlike the proxy; callers must serialize.
            ++mReferenceCount;
        } // IncreaseReferenceCount

        /// <summary>
        /// Remove references
        /// </summary>
        /// <param name="amount">amount of references to be removed</param>
        /// <returns>new mReferenceCount, if 0 will delete itself</returns>
        public int DecreaseReferenceCount(int amount)
        {
            // Can reach zero; the caller decides whether the stub is removed.
            mReferenceCount -= amount;
            // More removed than held means proxy and stub counts diverged.
            Dus.Assert(mReferenceCount >= 0, "Negative reference count");
            return mReferenceCount;
        } // DecreaseReferenceCount

        private void DecreaseReferenceCountLocked(int amount)
        {
            // The handler does the decrement under its own lock and takes the interface type to
            // find this stub's table.
            mConnection.DecreaseStubReferenceCount(this, amount, typeof(IColorBars));
        } // DecreaseReferenceCountLocked
    } // ColorBarsStub
} // Ixvera.IFace.Colori
