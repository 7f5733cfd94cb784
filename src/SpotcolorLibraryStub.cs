/*
 * Server-side counterpart of the proxy, wrapping a real ISpotcolorLibrary instance. Receive starts
 * at the module id, so the stub id has already been consumed by the time it is called. It reads
 * the function id, decodes any arguments and frees the request. It then calls the instance and
 * encodes the result into a newly allocated reply. The reference count starts at one, and a
 * REMOVE_REF request subtracts the amount the proxy sends through the connection handler.
 */
using System;

namespace Ixvera.IFace.Colori
{
  internal class SpotcolorLibraryStub : Ixvera.Proglibs.Ipc2.IStub
  {
    private readonly byte mModuleId;
    private readonly Proglibs.Ipc2.ConnectionHandler mConnection;
    private readonly IInterfaceBrokers mBrokers;
    /// <summary>
    /// Changed without a lock here; the REMOVE_REF path goes through the connection handler instead
    /// of changing the count directly.
    /// </summary>
    private int mReferenceCount = 1;

    internal SpotcolorLibraryStub(object key, int id, Ixvera.Proglibs.Ipc2.ConnectionHandler ch, IInterfaceBrokers brokers, ISpotcolorLibrary instance)
    {
      mModuleId = ch.GetModuleId("colori");
      Key = key;
      Id = id;
      mConnection = ch;
      mBrokers = brokers;
      Instance = instance;
    }

    internal ISpotcolorLibrary Instance { get; }

    public int Id { get; }

    public object Key { get; }

    /// <summary>
    /// Returns true for every method id.
    /// </summary>
    public bool LogCall(int methodId)
    {
      return true;
    }

    public Ixvera.Proglibs.Ipc2.ByteStream Receive(Ixvera.Proglibs.Ipc2.ByteStream data, Ixvera.Proglibs.Ipc2.ConnectionHandler ch)
    {
      Proglibs.Ipc2.ByteStream retVal = null;
      // Read only to move the reader past it; its value is not compared.
      byte moduleId = Proglibs.Ipc2.ByteMarshaller.Decode(data.Reader, ch);
      int methodId = Ixvera.Proglibs.Ipc2.IntMarshaller.Decode(data.Reader, ch);
      Ixvera.IFace.Colori.FunctionID functionId = (Ixvera.IFace.Colori.FunctionID)methodId;
      switch (functionId)
      {
        case Ixvera.IFace.Colori.FunctionID.SPOTCOLORLIBRARY__REMOVE_REF:
          {
            // This is the proxy's whole count. For example, a proxy raised twice after creation
            // sends 3, which lowers this stub's count by 3.
            int amount = Ixvera.Proglibs.Ipc2.IntMarshaller.Decode(data.Reader, ch);
            DecreaseReferenceCountLocked(amount);
            // An empty reply, since the proxy waits for an answer but reads nothing from it.
            retVal = ch.Allocate(0);
            ch.Free(data);
          }
          break;
        case Ixvera.IFace.Colori.FunctionID.SPOTCOLORLIBRARY_GET_NAME:
          {
            // No arguments to read, so the request is freed before the instance is called.
            ch.Free(data);
            System.String result = Instance.GetName();
            int size = 0;
            size += Ixvera.Proglibs.Ipc2.StringMarshaller.SizeOf(result);
            retVal = ch.Allocate(size);
            Ixvera.Proglibs.Ipc2.StringMarshaller.Encode(retVal.Writer, result, ch);
          }
          break;
        case Ixvera.IFace.Colori.FunctionID.SPOTCOLORLIBRARY_SET_NAME:
          {
            // Decoded before data is freed, because the reader draws from that buffer.
            System.String newName = Ixvera.Proglibs.Ipc2.StringMarshaller.Decode(data.Reader, ch);
            ch.Free(data);
            System.Boolean result = Instance.SetName(newName);
            int size = 0;
            size += Ixvera.Proglibs.Ipc2.BoolMarshaller.SizeOf(result);
            retVal = ch.Allocate(size);
            Ixvera.Proglibs.Ipc2.BoolMarshaller.Encode(retVal.Writer, result, ch);
          }
          break;
        case Ixvera.IFace.Colori.FunctionID.SPOTCOLORLIBRARY_GET_DESCRIPTION:
          {
            ch.Free(data);
            System.String result = Instance.GetDescription();
            int size = 0;
            size += Ixvera.Proglibs.Ipc2.StringMarshaller.SizeOf(result);
            retVal = ch.Allocate(size);
            Ixvera.Proglibs.Ipc2.StringMarshaller.Encode(retVal.Writer, result, ch);
          }
          break;
        case Ixvera.IFace.Colori.FunctionID.SPOTCOLORLIBRARY_SET_DESCRIPTION:
          {
            System.String description = Ixvera.Proglibs.Ipc2.StringMarshaller.Decode(data.Reader, ch);
            ch.Free(data);
            System.Boolean result = Instance.SetDescription(description);
            int size = 0;
            size += Ixvera.Proglibs.Ipc2.BoolMarshaller.SizeOf(result);
            retVal = ch.Allocate(size);
            Ixvera.Proglibs.Ipc2.BoolMarshaller.Encode(retVal.Writer, result, ch);
          }
          break;
        case Ixvera.IFace.Colori.FunctionID.SPOTCOLORLIBRARY_GET_LIBRARY_TYPE:
          {
            ch.Free(data);
            Ixvera.IFace.Colori.SpotcolorLibraryType result = Instance.GetLibraryType();
            int size = 0;
            size += Ixvera.IFace.Colori.SpotcolorLibraryTypeMarshaller.SizeOf(result);
            retVal = ch.Allocate(size);
            Ixvera.IFace.Colori.SpotcolorLibraryTypeMarshaller.Encode(retVal.Writer, result, ch);
          }
          break;
        default:
          // An unknown function id is reported as fatal, and retVal stays null.
          Ixvera.Proglibs.Dus.Dus.Fatal("Unsupported method: " + methodId);
          break;
      }

      return retVal;
    }

    public void IncreaseReferenceCount()
    {
      ++mReferenceCount;
    }

    public int DecreaseReferenceCount(int amount)
    {
      mReferenceCount -= amount;
      // For example, a count of 1 lowered by 2 gives -1 and fails the assert.
      Ixvera.Proglibs.Dus.Dus.Assert(mReferenceCount >= 0, "Negative reference count");
      return mReferenceCount;
    }

    /// <summary>
    /// The decrease goes through the connection handler with this stub and its interface type, not
    /// through DecreaseReferenceCount directly.
    /// </summary>
    private void DecreaseReferenceCountLocked(int amount)
    {
      mConnection.DecreaseStubReferenceCount(this, amount, typeof(Ixvera.IFace.Colori.ISpotcolorLibrary));
    }

  }

}
