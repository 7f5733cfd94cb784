/*
 * Server-side counterpart of ProfileProxy that runs decoded requests on a wrapped IProfile.
 * Receive reads the module byte and function id, decodes that function's arguments in the order
 * the proxy wrote them, and frees the request buffer. It then calls the instance and returns a
 * reply sized by the result marshaller's SizeOf, or an empty one for methods without a result. A
 * remove-ref request carries an amount that is passed to the connection handler to lower this
 * stub's count. The count starts at one and changes through IncreaseReferenceCount and
 * DecreaseReferenceCount.
 */
namespace Ixvera.IFace.Colori
{
  using System.Collections.Generic;
  using Ixvera.IFace.Printqualitysettings;
  using Ixvera.Proglibs.Dus;
  using Ixvera.Proglibs.Ipc2;

  internal class ProfileStub : IStub
  {
    #region Interface IStub

    /// <summary>
    /// The object every request is forwarded to; fixed at construction.
    /// </summary>
    internal IProfile Instance { get; }

    /// <summary>
    /// The id that proxies write first in their requests to reach this stub.
    /// </summary>
    public int Id { get; }

    public object Key { get; }

    /// <summary>
    /// Every method id is reported as loggable.
    /// </summary>
    public bool LogCall(int methodId)
    {
      return true;
    }

    /// <summary>
    /// Takes ownership of the request buffer. Every supported case frees data after reading the
    /// arguments and before calling the instance, so the buffer is not held during the call. The
    /// reply is a separate allocation.
    /// </summary>
    public ByteStream Receive(ByteStream data, ConnectionHandler ch) 
    {
      ByteStream result = null;
      // Assert module ID first.
      ByteMarshaller.Decode(data.Reader, ch);
      int methodId = IntMarshaller.Decode(data.Reader, ch);
      FunctionID functionId = (FunctionID)methodId;
      switch (functionId)
      {
      // The proxy sends its whole accumulated count in one message, e.g. 3, so the count falls by
      // that amount at once.
      case FunctionID.PROFILE__REMOVE_REF:
          int amount  = IntMarshaller.Decode(data.Reader, ch);
          DecreaseReferenceCountLocked(amount);
          // A zero-length reply is still returned; the proxy frees it without reading it.
          result = ch.Allocate(0);
          ch.Free(data);
        break;
        // Getters take no arguments, so the request is freed before the call.
        case FunctionID.PROFILE_IS_FACTORY_INSTALLED:
          ch.Free(data);
          bool isFactoryInstalled = Instance.IsFactoryInstalled(); 
          int isFactoryInstalledSize = 0;
          isFactoryInstalledSize += BoolMarshaller.SizeOf(isFactoryInstalled);
          result = ch.Allocate(isFactoryInstalledSize);
          BoolMarshaller.Encode(result.Writer, isFactoryInstalled, ch);
          break;
        case FunctionID.PROFILE_GET_PROFILE_CLASS:
          ch.Free(data);
          ProfileClass getProfileClass = Instance.GetProfileClass(); 
          int getProfileClassSize = 0;
          getProfileClassSize += ProfileClassMarshaller.SizeOf(getProfileClass);
          result = ch.Allocate(getProfileClassSize);
          ProfileClassMarshaller.Encode(result.Writer, getProfileClass, ch);
          break;
        case FunctionID.PROFILE_GET_INPUT_PROFILE:
          ch.Free(data);
          InputProfile getInputProfile = Instance.GetInputProfile(); 
          int getInputProfileSize = 0;
          getInputProfileSize += InputProfileMarshaller.SizeOf(getInputProfile);
          result = ch.Allocate(getInputProfileSize);
          InputProfileMarshaller.Encode(result.Writer, getInputProfile, ch, mBrokers);
          break;
        case FunctionID.PROFILE_SET_INPUT_PROFILE:
          // Arguments are decoded before the Free, because they are read from data.
          InputProfile inputProfile = InputProfileMarshaller.Decode(data.Reader, ch, mBrokers);
          ch.Free(data);
          bool setInputProfile = Instance.SetInputProfile(inputProfile); 
          int setInputProfileSize = 0;
          setInputProfileSize += BoolMarshaller.SizeOf(setInputProfile);
          result = ch.Allocate(setInputProfileSize);
          BoolMarshaller.Encode(result.Writer, setInputProfile, ch);
          break;
        case FunctionID.PROFILE_GET_OUTPUT_PROFILE:
          ch.Free(data);
          OutputProfile getOutputProfile = Instance.GetOutputProfile(); 
          int getOutputProfileSize = 0;
          getOutputProfileSize += OutputProfileMarshaller.SizeOf(getOutputProfile);
          result = ch.Allocate(getOutputProfileSize);
          OutputProfileMarshaller.Encode(result.Writer, getOutputProfile, ch, mBrokers);
          break;
        case FunctionID.PROFILE_SET_OUTPUT_PROFILE:
          OutputProfile outputProfile = OutputProfileMarshaller.Decode(data.Reader, ch, mBrokers);
          ch.Free(data);
          bool setOutputProfile = Instance.SetOutputProfile(outputProfile); 
          int setOutputProfileSize = 0;
          setOutputProfileSize += BoolMarshaller.SizeOf(setOutputProfile);
          result = ch.Allocate(setOutputProfileSize);
          BoolMarshaller.Encode(result.Writer, setOutputProfile, ch);
          break;
        case FunctionID.PROFILE_GET_NAME:
          ch.Free(data);
          string getName = Instance.GetName(); 
          int getNameSize = 0;
          getNameSize += StringMarshaller.SizeOf(getName);
          result = ch.Allocate(getNameSize);
          StringMarshaller.Encode(result.Writer, getName, ch);
          break;
        case FunctionID.PROFILE_SET_NAME:
          string name = StringMarshaller.Decode(data.Reader, ch);
          ch.Free(data);
          Instance.SetName(name);
          int setNameSize = 0;
          // Setters without a return value answer with an empty buffer.
          result = ch.Allocate(setNameSize);
          break;
        case FunctionID.PROFILE_GET_DESCRIPTION:
          ch.Free(data);
          string getDescription = Instance.GetDescription(); 
          int getDescriptionSize = 0;
          getDescriptionSize += StringMarshaller.SizeOf(getDescription);
          result = ch.Allocate(getDescriptionSize);
          StringMarshaller.Encode(result.Writer, getDescription, ch);
          break;
        case FunctionID.PROFILE_SET_DESCRIPTION:
          string description = StringMarshaller.Decode(data.Reader, ch);
          ch.Free(data);
          Instance.SetDescription(description);
          int setDescriptionSize = 0;
          result = ch.Allocate(setDescriptionSize);
          break;
        case FunctionID.PROFILE_CALCULATE_DEVICE_COLOR:
          // Lab then intent: the same order ProfileProxy.CalculateDeviceColor writes them.
          Lab lab = LabMarshaller.Decode(data.Reader, ch, mBrokers);
          RenderingIntent intent = RenderingIntentMarshaller.Decode(data.Reader, ch);
          ch.Free(data);
          List<int> calculateDeviceColor = Instance.CalculateDeviceColor(lab, intent); 
          int calculateDeviceColorSize = 0;
          calculateDeviceColorSize += DeviceColorMarshaller.SizeOf(calculateDeviceColor);
          result = ch.Allocate(calculateDeviceColorSize);
          DeviceColorMarshaller.Encode(result.Writer, calculateDeviceColor, ch, mBrokers);
          break;
        case FunctionID.PROFILE_CALCULATE_DEVICE_COLORS:
          List<Lab> labList = LabListMarshaller.Decode(data.Reader, ch, mBrokers);
          ch.Free(data);
          List<List<int>> calculateDeviceColors = Instance.CalculateDeviceColors(labList); 
          int calculateDeviceColorsSize = 0;
          calculateDeviceColorsSize += DeviceColorListMarshaller.SizeOf(calculateDeviceColors);
          result = ch.Allocate(calculateDeviceColorsSize);
          DeviceColorListMarshaller.Encode(result.Writer, calculateDeviceColors, ch, mBrokers);
          break;
        case FunctionID.PROFILE_CALCULATE_LAB:
          List<int> deviceColor = DeviceColorMarshaller.Decode(data.Reader, ch, mBrokers);
          // Needs a name distinct from intent above, because all cases share the switch's scope.
          RenderingIntent calculateLabIntent = RenderingIntentMarshaller.Decode(data.Reader, ch);
          ch.Free(data);
          Lab calculateLab = Instance.CalculateLab(deviceColor, calculateLabIntent); 
          int calculateLabSize = 0;
          calculateLabSize += LabMarshaller.SizeOf(calculateLab);
          result = ch.Allocate(calculateLabSize);
          LabMarshaller.Encode(result.Writer, calculateLab, ch, mBrokers);
          break;
        default:
         {
           Dus.Fatal("Unsupported method: " + methodId);
         }
         break;
      }
      return result;
    }

    /// <summary>
    /// Adds one without any lock of its own.
    /// </summary>
    public void IncreaseReferenceCount()
    {
      mReferenceCount += 1;
    }

    /// <summary>
    /// Returns the remaining count. For example, a count of 3 less an amount of 3 leaves 0, and an
    /// amount above the count trips the assert.
    /// </summary>
    public int DecreaseReferenceCount(int amount)
    {
      mReferenceCount -= amount;
      Dus.Assert(mReferenceCount >= 0, "Negative reference count" );
      return mReferenceCount;
    }

    /// <summary>
    /// Goes through the connection handler with this stub and the IProfile type, instead of
    /// changing the count here.
    /// </summary>
    private void DecreaseReferenceCountLocked(int amount)
    {
      mConnection.DecreaseStubReferenceCount(this, amount, typeof(IProfile));
    }
    private readonly byte mModuleId;
    private readonly ConnectionHandler mConnection;
    private readonly IInterfaceBrokers mBrokers;
    #endregion
    /// <summary>
    /// The module byte is looked up by the same name the proxy uses. Key and id are stored as
    /// given.
    /// </summary>
    internal ProfileStub(object key, int id, ConnectionHandler ch, IInterfaceBrokers brokers, IProfile instance) 
    {
      mModuleId = ch.GetModuleId("colori");
      Key = key;
      Id = id;
      mConnection = ch;
      mBrokers = brokers;
      Instance = instance;
    }
    /// <summary>
    /// Starts at one, matching the single reference a new proxy counts for itself.
    /// </summary>
    private int mReferenceCount = 1;
  }
}
