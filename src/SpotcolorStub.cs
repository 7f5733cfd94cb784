/*
 * Server-side receiver that runs remote ISpotcolor calls on a local instance. Receive reads the
 * module byte and FunctionID that follow the stub id in a request. It then decodes the arguments
 * in the order the proxy wrote them, frees the request, and calls Instance. Finally it encodes the
 * result into a freshly allocated reply stream. REMOVE_REF requests instead pass a count to the
 * connection handler, which adjusts this stub's reference count.
 */
using System;
using System.Collections.Generic;
using Ixvera.Proglibs.Dus;
using Ixvera.Proglibs.Ipc2;
using ProcessType = System.Int32;

namespace Ixvera.IFace.Colori
{
  internal class SpotcolorStub : IStub
  {
    internal SpotcolorStub( object key, int id, ConnectionHandler ch, IInterfaceBrokers brokers, ISpotcolor instance )
    {
      mModuleId = ch.GetModuleId( "colori" );
      Key = key;
      Id = id;
      mConnection = ch;
      mBrokers = brokers;
      Instance = instance;
    }

   /// <summary>
   /// The object every decoded call is forwarded to.
   /// </summary>
   internal ISpotcolor Instance { get; }

    public int Id { get; }

    public object Key { get; }
    
    /// <summary>
    /// Reports every method id as loggable.
    /// </summary>
    public bool LogCall( int methodId )
    {
      return true;
    }

    /// <summary>
    /// Reading starts at the module id byte, so the stub id that the proxy wrote first has already
    /// been consumed before this method is called. Each case frees the request before calling
    /// Instance, so the buffer is not held during the call.
    /// </summary>
    public ByteStream Receive(ByteStream data, ConnectionHandler ch)
    {    
      ByteStream returnValue = null;
      // The module id is read only to advance the reader, and its value is ignored.
      ByteMarshaller.Decode(data.Reader, ch);
      int functionId = IntMarshaller.Decode(data.Reader, ch);

      FunctionID function = (FunctionID)functionId;
      switch( function ) {
        // The amount is the proxy's whole reference count. The empty reply lets the proxy's
        // waiting Send return.
        case FunctionID.SPOTCOLOR__REMOVE_REF:
            int amount = IntMarshaller.Decode(data.Reader, ch);
            DecreaseReferenceCountLocked(amount);
            returnValue = ch.Allocate(0);
        ch.Free(data);

          break;
        case FunctionID.SPOTCOLOR_IS_CHANGED:
        {
          // With no arguments to decode, the request is released right away.
          ch.Free(data);
      
          
          bool returnValueProc = Instance.IsChanged(  );
          
          int size = 0;
          size += BoolMarshaller.SizeOf(returnValueProc);
          // The reply is sized exactly by SizeOf of the result before encoding, mirroring how the
          // proxy sizes its requests.
          returnValue = ch.Allocate(size);
      BoolMarshaller.Encode(returnValue.Writer, returnValueProc, ch);
        break;}
        case FunctionID.SPOTCOLOR_IS_PREDEFINED:
        {
          ch.Free(data);
      
          
          bool returnValueProc = Instance.IsPredefined(  );
          
          int size = 0;
          size += BoolMarshaller.SizeOf(returnValueProc);
          returnValue = ch.Allocate(size);
      BoolMarshaller.Encode(returnValue.Writer, returnValueProc, ch);
        break;}
        case FunctionID.SPOTCOLOR_IS_IN_USE:
        {
          ch.Free(data);
      
          
          bool returnValueProc = Instance.IsInUse(  );
          
          int size = 0;
          size += BoolMarshaller.SizeOf(returnValueProc);
          returnValue = ch.Allocate(size);
      BoolMarshaller.Encode(returnValue.Writer, returnValueProc, ch);
        break;}
        case FunctionID.SPOTCOLOR_GET_NAME:
        {
          ch.Free(data);
      
          
          string returnValueProc = Instance.GetName(  );
          
          int size = 0;
          size += StringMarshaller.SizeOf(returnValueProc);
          returnValue = ch.Allocate(size);
      StringMarshaller.Encode( returnValue.Writer, returnValueProc, ch );
        break;}
        case FunctionID.SPOTCOLOR_SET_NAME:
        {
          // The argument must be decoded before Free, because freeing the request ends access to
          // its reader.
          string name = StringMarshaller.Decode(data.Reader, ch);
          ch.Free(data);
          
          Instance.SetName(name    );
      
      
          {
      // A void method still gets an empty reply so the proxy's Send has something to return and
      // Free.
      int size = 0;
      returnValue = ch.Allocate(size);
  
      }
break;}
        case FunctionID.SPOTCOLOR_GET_LAB:
        {
          ch.Free(data);
      
          
          Lab returnValueProc = Instance.GetLab(  );
          
          int size = 0;
          size += LabMarshaller.SizeOf(returnValueProc);
          returnValue = ch.Allocate(size);
      LabMarshaller.Encode( returnValue.Writer, returnValueProc, ch, mBrokers );
        break;}
        case FunctionID.SPOTCOLOR_GET_CMYK:
        {
          string cmset = StringMarshaller.Decode(data.Reader, ch);
          string halftone = StringMarshaller.Decode(data.Reader, ch);
          int tint = IntMarshaller.Decode(data.Reader, ch);
          ch.Free(data);
          
          CMYKType returnValueProc = Instance.GetCMYK(cmset    , halftone    , tint  );
      
          int size = 0;
          size += CMYKTypeMarshaller.SizeOf(returnValueProc);
          returnValue = ch.Allocate(size);
      CMYKTypeMarshaller.Encode( returnValue.Writer, returnValueProc, ch, mBrokers );
        break;}
        case FunctionID.SPOTCOLOR_SET_CMYK:
        {
          string cmset = StringMarshaller.Decode(data.Reader, ch);
          string halftone = StringMarshaller.Decode(data.Reader, ch);
          int tint = IntMarshaller.Decode(data.Reader, ch);
          // Decode order matches the proxy's encode order: cmset, halftone, tint, then the
          // CMYKType.
          CMYKType cmyk = CMYKTypeMarshaller.Decode(data.Reader, ch, mBrokers);
          ch.Free(data);
          
          bool returnValueProc = Instance.SetCMYK(cmset    , halftone    , tint    , cmyk  );
      
          int size = 0;
          size += BoolMarshaller.SizeOf(returnValueProc);
          returnValue = ch.Allocate(size);
      BoolMarshaller.Encode(returnValue.Writer, returnValueProc, ch);
        break;}
        case FunctionID.SPOTCOLOR_UNSET_CMYK:
        {
          string cmset = StringMarshaller.Decode(data.Reader, ch);
          string halftone = StringMarshaller.Decode(data.Reader, ch);
          int tint = IntMarshaller.Decode(data.Reader, ch);
          ch.Free(data);
          
          bool returnValueProc = Instance.UnsetCMYK(cmset    , halftone    , tint  );
      
          int size = 0;
          size += BoolMarshaller.SizeOf(returnValueProc);
          returnValue = ch.Allocate(size);
      BoolMarshaller.Encode(returnValue.Writer, returnValueProc, ch);
        break;}
        case FunctionID.SPOTCOLOR_GET_CUSTOM_CMYK_VALUES:
        {
          ch.Free(data);
      
          
          List<CMYKContext> returnValueProc = Instance.GetCustomCMYKValues(  );
          
          int size = 0;
          size += CMYKContextListMarshaller.SizeOf(returnValueProc);
          returnValue = ch.Allocate(size);
      CMYKContextListMarshaller.Encode( returnValue.Writer, returnValueProc, ch, mBrokers );
        break;}
        case FunctionID.SPOTCOLOR_GET_CMYK_TINTS:
        {
          string cmset = StringMarshaller.Decode(data.Reader, ch);
          string halftone = StringMarshaller.Decode(data.Reader, ch);
          ch.Free(data);
          
          List<CMYKContext> returnValueProc = Instance.GetCMYKTints(cmset    , halftone  );
      
          int size = 0;
          size += CMYKContextListMarshaller.SizeOf(returnValueProc);
          returnValue = ch.Allocate(size);
      CMYKContextListMarshaller.Encode( returnValue.Writer, returnValueProc, ch, mBrokers );
        break;}
        case FunctionID.SPOTCOLOR_IS_FACTORY_INSTALLED:
        {
          ch.Free(data);
      
          
          bool returnValueProc = Instance.IsFactoryInstalled(  );
          
          int size = 0;
          size += BoolMarshaller.SizeOf(returnValueProc);
          returnValue = ch.Allocate(size);
      BoolMarshaller.Encode(returnValue.Writer, returnValueProc, ch);
        break;}
        case FunctionID.SPOTCOLOR_ON_CALIBRATION_COMPLETE:
        {
          ch.Free(data);
      
          Instance.OnCalibrationComplete(  );

      
          {
      int size = 0;
      returnValue = ch.Allocate(size);
  
      }
break;}
        // An unknown function id is reported through Dus.Fatal, and returnValue stays null.
        default:
        {
          Dus.Fatal( "Unsupported method: " + functionId, "DUS", "C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\SpotcolorStub.cs", 305, "Receive" );
          break;
        }
      }
      return returnValue;
    }
    
    public void IncreaseReferenceCount()
    {
      ++mReferenceCount;
    }

    /// <summary>
    /// Returns the remaining count so the caller can tell when it reaches zero. For example, a
    /// count of 3 decreased by 3 returns 0, and the assert catches a release larger than the count.
    /// </summary>
    public int DecreaseReferenceCount( int amount )
    {
      mReferenceCount -= amount;
      Dus.Assert(mReferenceCount >= 0, "Negative reference count", "DUS", "C:\\agent01\\_work\\5\\b\\Release_Win32\\interfaces\\InterMediates\\colori.ifcodegen\\generated\\cs2\\colori\\csharp2\\src\\SpotcolorStub.cs", 323, "DecreaseReferenceCount");
      return mReferenceCount;
    }

    /// <summary>
    /// Routes the decrease through the connection handler with this stub and its interface type,
    /// rather than changing the count directly.
    /// </summary>
    private void DecreaseReferenceCountLocked( int amount )
    {
      mConnection.DecreaseStubReferenceCount( this, amount, typeof(Ixvera.IFace.Colori.ISpotcolor) );
    }

    /// <summary>
    /// Starts at 1 for the reference created with the stub, and IncreaseReferenceCount adds one per
    /// further reference.
    /// </summary>
    private int mReferenceCount = 1;
    private readonly ConnectionHandler mConnection; 
    private readonly IInterfaceBrokers mBrokers;
    private readonly byte mModuleId;
  }
}
