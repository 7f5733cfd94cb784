/*
 * Supplies, for each remote Colori interface, the objects that carry its calls over an IPC
 * connection, plus the step back from a received stub to the real object. Each interface gets
 * three virtual methods: a proxy factory taking a stub id, a stub factory wrapping a live instance
 * under a key and id, and an accessor returning the instance a stub wraps. ServerConnector and
 * ServerMarshaller reach them through IInterfaceBrokers.Colori, so a subclass placed in that
 * property changes one interface's marshalling while the others keep these defaults. The class
 * holds no state; each method either constructs one object or reads one property.
 */
using System.Xml.Serialization;

using Ixvera.Proglibs.Dus;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
// Broker object for sending or receiving Ixvera IPC messages on interfaces, 
// derive from this interface broker to change default marshalling/demarshalling
public class InterfaceBroker
{
    /// <summary>
    /// The id is the stub id read off the wire. Traced for the server object: on the server
    /// ServerMarshaller.Encode writes stub.Id, say 7, as four bytes (SizeOf returns 4); the
    /// client's ServerMarshaller.Decode reads 7 and, through ch.GetOrCreateProxy, calls this with
    /// 7, and the client's Encode later writes that proxy's StubId back. ConnectUsingBrokers
    /// reaches this path when decoding the reply to SERVER__CONNECT, so a client's first IServer
    /// comes from here.
    /// </summary>
    public virtual IProxy MakeServerProxy(int id, ConnectionHandler ch, IInterfaceBrokers brokers)
    {
        return new ServerProxy(id, ch, brokers);
    }

    /// <summary>
    /// Called as the stub factory in two places: RegisterServerUsingBrokers hands it to
    /// RegisterServerImpl for the registered instance, and ServerMarshaller.Encode hands it to
    /// ch.GetOrCreateStub when a server object is written on the server side. Key, id and handler
    /// come from those callers and are passed through unchanged.
    /// </summary>
    public virtual IStub MakeServerStub(object key, int id, ConnectionHandler ch, IInterfaceBrokers brokers, IServer instance)
    {
        return new ServerStub(key, id, ch, brokers, instance);
    }

    /// <summary>
    /// Inverse of MakeServerStub, used by the server side of ServerMarshaller.Decode after
    /// ch.GetStub(stubId). The as-cast gives null for a null stub or a stub of an unrelated class,
    /// and reading Instance then throws NullReferenceException rather than returning null; every
    /// accessor in this class behaves the same way.
    /// </summary>
    public virtual IServer GetServerInstance(IStub stub)
    {
        return (stub as ServerStub).Instance;
    }
    /// <summary>
    /// Factories for the IConfiguration that IServer.OpenConfiguration returns. As in every factory
    /// here, the brokers object goes into the new proxy or stub, so that object holds the same
    /// broker set, overrides included, for whatever it marshals.
    /// </summary>
    public virtual IProxy MakeConfigurationProxy(int id, ConnectionHandler ch, IInterfaceBrokers brokers)
    {
        return new ConfigurationProxy(id, ch, brokers);
    }

    /// <summary>
    /// Whatever the stub's Instance property yields is what GetConfigurationInstance returns; no
    /// check on instance is made in this method.
    /// </summary>
    public virtual IStub MakeConfigurationStub(object key, int id, ConnectionHandler ch, IInterfaceBrokers brokers, IConfiguration instance)
    {
        return new ConfigurationStub(key, id, ch, brokers, instance);
    }

    /// <summary>
    /// Casts to ConfigurationStub, so an overridden MakeConfigurationStub returning an unrelated
    /// class needs this accessor overridden as well.
    /// </summary>
    public virtual IConfiguration GetConfigurationInstance(IStub stub)
    {
        return (stub as ConfigurationStub).Instance;
    }
    /// <summary>
    /// Color defaults and their listener are separate interfaces with separate proxy and stub
    /// classes, so an override for one leaves the other untouched.
    /// </summary>
    public virtual IProxy MakeColorDefaultsProxy(int id, ConnectionHandler ch, IInterfaceBrokers brokers)
    {
        return new ColorDefaultsProxy(id, ch, brokers);
    }

    /// <summary>
    /// When overriding a stub factory to return a different stub class, override the matching
    /// accessor too: the default accessor casts with as to the default stub class, so a replacement
    /// class that does not derive from it makes that accessor throw.
    /// </summary>
    public virtual IStub MakeColorDefaultsStub(object key, int id, ConnectionHandler ch, IInterfaceBrokers brokers, IColorDefaults instance)
    {
        return new ColorDefaultsStub(key, id, ch, brokers, instance);
    }

    public virtual IColorDefaults GetColorDefaultsInstance(IStub stub)
    {
        return (stub as ColorDefaultsStub).Instance;
    }
    /// <summary>
    /// Listener factories follow the same pattern as the others; nothing here fixes which process
    /// holds the implementation, and in ServerMarshaller that choice is made from ch.IsServer, not
    /// by the broker.
    /// </summary>
    public virtual IProxy MakeColorDefaultsListenerProxy(int id, ConnectionHandler ch, IInterfaceBrokers brokers)
    {
        return new ColorDefaultsListenerProxy(id, ch, brokers);
    }

    public virtual IStub MakeColorDefaultsListenerStub(object key, int id, ConnectionHandler ch, IInterfaceBrokers brokers, IColorDefaultsListener instance)
    {
        return new ColorDefaultsListenerStub(key, id, ch, brokers, instance);
    }

    public virtual IColorDefaultsListener GetColorDefaultsListenerInstance(IStub stub)
    {
        return (stub as ColorDefaultsListenerStub).Instance;
    }
    /// <summary>
    /// Curve presets follow the same pattern; an override here affects only how ICurvePresets
    /// references are built.
    /// </summary>
    public virtual IProxy MakeCurvePresetsProxy(int id, ConnectionHandler ch, IInterfaceBrokers brokers)
    {
        return new CurvePresetsProxy(id, ch, brokers);
    }

    public virtual IStub MakeCurvePresetsStub(object key, int id, ConnectionHandler ch, IInterfaceBrokers brokers, ICurvePresets instance)
    {
        return new CurvePresetsStub(key, id, ch, brokers, instance);
    }

    public virtual ICurvePresets GetCurvePresetsInstance(IStub stub)
    {
        return (stub as CurvePresetsStub).Instance;
    }
    /// <summary>
    /// CMSets and CMSet further down each have their own proxy, stub and accessor; keep overrides
    /// paired with the right one, as the two accessors cast to different stub classes.
    /// </summary>
    public virtual IProxy MakeCMSetsProxy(int id, ConnectionHandler ch, IInterfaceBrokers brokers)
    {
        return new CMSetsProxy(id, ch, brokers);
    }

    public virtual IStub MakeCMSetsStub(object key, int id, ConnectionHandler ch, IInterfaceBrokers brokers, ICMSets instance)
    {
        return new CMSetsStub(key, id, ch, brokers, instance);
    }

    public virtual ICMSets GetCMSetsInstance(IStub stub)
    {
        return (stub as CMSetsStub).Instance;
    }
    /// <summary>
    /// Profiles, like CMSets, has a singular counterpart, Profile, with its own factories further
    /// down.
    /// </summary>
    public virtual IProxy MakeProfilesProxy(int id, ConnectionHandler ch, IInterfaceBrokers brokers)
    {
        return new ProfilesProxy(id, ch, brokers);
    }

    public virtual IStub MakeProfilesStub(object key, int id, ConnectionHandler ch, IInterfaceBrokers brokers, IProfiles instance)
    {
        return new ProfilesStub(key, id, ch, brokers, instance);
    }

    public virtual IProfiles GetProfilesInstance(IStub stub)
    {
        return (stub as ProfilesStub).Instance;
    }
    public virtual IProxy MakeProfilesListenerProxy(int id, ConnectionHandler ch, IInterfaceBrokers brokers)
    {
        return new ProfilesListenerProxy(id, ch, brokers);
    }

    public virtual IStub MakeProfilesListenerStub(object key, int id, ConnectionHandler ch, IInterfaceBrokers brokers, IProfilesListener instance)
    {
        return new ProfilesListenerStub(key, id, ch, brokers, instance);
    }

    public virtual IProfilesListener GetProfilesListenerInstance(IStub stub)
    {
        return (stub as ProfilesListenerStub).Instance;
    }
    /// <summary>
    /// Color modes pair with the single ColorMode factories further down; each accessor casts to
    /// its own stub class.
    /// </summary>
    public virtual IProxy MakeColorModesProxy(int id, ConnectionHandler ch, IInterfaceBrokers brokers)
    {
        return new ColorModesProxy(id, ch, brokers);
    }

    public virtual IStub MakeColorModesStub(object key, int id, ConnectionHandler ch, IInterfaceBrokers brokers, IColorModes instance)
    {
        return new ColorModesStub(key, id, ch, brokers, instance);
    }

    public virtual IColorModes GetColorModesInstance(IStub stub)
    {
        return (stub as ColorModesStub).Instance;
    }
    /// <summary>
    /// Spotcolors, SpotcolorLibrary and Spotcolor each have separate factory sets, as does the
    /// library's listener.
    /// </summary>
    public virtual IProxy MakeSpotcolorsProxy(int id, ConnectionHandler ch, IInterfaceBrokers brokers)
    {
        return new SpotcolorsProxy(id, ch, brokers);
    }

    public virtual IStub MakeSpotcolorsStub(object key, int id, ConnectionHandler ch, IInterfaceBrokers brokers, ISpotcolors instance)
    {
        return new SpotcolorsStub(key, id, ch, brokers, instance);
    }

    public virtual ISpotcolors GetSpotcolorsInstance(IStub stub)
    {
        return (stub as SpotcolorsStub).Instance;
    }
    /// <summary>
    /// The library listener comes before the library here; method order has no effect on behavior.
    /// </summary>
    public virtual IProxy MakeSpotcolorLibraryListenerProxy(int id, ConnectionHandler ch, IInterfaceBrokers brokers)
    {
        return new SpotcolorLibraryListenerProxy(id, ch, brokers);
    }

    public virtual IStub MakeSpotcolorLibraryListenerStub(object key, int id, ConnectionHandler ch, IInterfaceBrokers brokers, ISpotcolorLibraryListener instance)
    {
        return new SpotcolorLibraryListenerStub(key, id, ch, brokers, instance);
    }

    public virtual ISpotcolorLibraryListener GetSpotcolorLibraryListenerInstance(IStub stub)
    {
        return (stub as SpotcolorLibraryListenerStub).Instance;
    }
    public virtual IProxy MakeSpotcolorLibraryProxy(int id, ConnectionHandler ch, IInterfaceBrokers brokers)
    {
        return new SpotcolorLibraryProxy(id, ch, brokers);
    }

    public virtual IStub MakeSpotcolorLibraryStub(object key, int id, ConnectionHandler ch, IInterfaceBrokers brokers, ISpotcolorLibrary instance)
    {
        return new SpotcolorLibraryStub(key, id, ch, brokers, instance);
    }

    public virtual ISpotcolorLibrary GetSpotcolorLibraryInstance(IStub stub)
    {
        return (stub as SpotcolorLibraryStub).Instance;
    }
    public virtual IProxy MakeCMSetProxy(int id, ConnectionHandler ch, IInterfaceBrokers brokers)
    {
        return new CMSetProxy(id, ch, brokers);
    }

    public virtual IStub MakeCMSetStub(object key, int id, ConnectionHandler ch, IInterfaceBrokers brokers, ICMSet instance)
    {
        return new CMSetStub(key, id, ch, brokers, instance);
    }

    public virtual ICMSet GetCMSetInstance(IStub stub)
    {
        return (stub as CMSetStub).Instance;
    }
    /// <summary>
    /// Single-profile factories, distinct from the Profiles set above, each casting to its own stub
    /// class.
    /// </summary>
    public virtual IProxy MakeProfileProxy(int id, ConnectionHandler ch, IInterfaceBrokers brokers)
    {
        return new ProfileProxy(id, ch, brokers);
    }

    public virtual IStub MakeProfileStub(object key, int id, ConnectionHandler ch, IInterfaceBrokers brokers, IProfile instance)
    {
        return new ProfileStub(key, id, ch, brokers, instance);
    }

    public virtual IProfile GetProfileInstance(IStub stub)
    {
        return (stub as ProfileStub).Instance;
    }
    public virtual IProxy MakeColorModeProxy(int id, ConnectionHandler ch, IInterfaceBrokers brokers)
    {
        return new ColorModeProxy(id, ch, brokers);
    }

    public virtual IStub MakeColorModeStub(object key, int id, ConnectionHandler ch, IInterfaceBrokers brokers, IColorMode instance)
    {
        return new ColorModeStub(key, id, ch, brokers, instance);
    }

    public virtual IColorMode GetColorModeInstance(IStub stub)
    {
        return (stub as ColorModeStub).Instance;
    }
    public virtual IProxy MakeSpotcolorProxy(int id, ConnectionHandler ch, IInterfaceBrokers brokers)
    {
        return new SpotcolorProxy(id, ch, brokers);
    }

    public virtual IStub MakeSpotcolorStub(object key, int id, ConnectionHandler ch, IInterfaceBrokers brokers, ISpotcolor instance)
    {
        return new SpotcolorStub(key, id, ch, brokers, instance);
    }

    public virtual ISpotcolor GetSpotcolorInstance(IStub stub)
    {
        return (stub as SpotcolorStub).Instance;
    }
    public virtual IProxy MakeConversionDataListenerProxy(int id, ConnectionHandler ch, IInterfaceBrokers brokers)
    {
        return new ConversionDataListenerProxy(id, ch, brokers);
    }

    public virtual IStub MakeConversionDataListenerStub(object key, int id, ConnectionHandler ch, IInterfaceBrokers brokers, IConversionDataListener instance)
    {
        return new ConversionDataListenerStub(key, id, ch, brokers, instance);
    }

    public virtual IConversionDataListener GetConversionDataListenerInstance(IStub stub)
    {
        return (stub as ConversionDataListenerStub).Instance;
    }
    public virtual IProxy MakeConversionDataProxy(int id, ConnectionHandler ch, IInterfaceBrokers brokers)
    {
        return new ConversionDataProxy(id, ch, brokers);
    }

    public virtual IStub MakeConversionDataStub(object key, int id, ConnectionHandler ch, IInterfaceBrokers brokers, IConversionData instance)
    {
        return new ConversionDataStub(key, id, ch, brokers, instance);
    }

    public virtual IConversionData GetConversionDataInstance(IStub stub)
    {
        return (stub as ConversionDataStub).Instance;
    }
    /// <summary>
    /// Subscriber factories cover the ISubscriber type that IServer.Subscribe and Unsubscribe take
    /// as their argument.
    /// </summary>
    public virtual IProxy MakeSubscriberProxy(int id, ConnectionHandler ch, IInterfaceBrokers brokers)
    {
        return new SubscriberProxy(id, ch, brokers);
    }

    public virtual IStub MakeSubscriberStub(object key, int id, ConnectionHandler ch, IInterfaceBrokers brokers, ISubscriber instance)
    {
        return new SubscriberStub(key, id, ch, brokers, instance);
    }

    public virtual ISubscriber GetSubscriberInstance(IStub stub)
    {
        return (stub as SubscriberStub).Instance;
    }
    public virtual IProxy MakeCMSetsListenerProxy(int id, ConnectionHandler ch, IInterfaceBrokers brokers)
    {
        return new CMSetsListenerProxy(id, ch, brokers);
    }

    public virtual IStub MakeCMSetsListenerStub(object key, int id, ConnectionHandler ch, IInterfaceBrokers brokers, ICMSetsListener instance)
    {
        return new CMSetsListenerStub(key, id, ch, brokers, instance);
    }

    public virtual ICMSetsListener GetCMSetsListenerInstance(IStub stub)
    {
        return (stub as CMSetsListenerStub).Instance;
    }
    /// <summary>
    /// Settings factories cover the ISettings type that IServer.GetSettingsServer returns.
    /// </summary>
    public virtual IProxy MakeSettingsProxy(int id, ConnectionHandler ch, IInterfaceBrokers brokers)
    {
        return new SettingsProxy(id, ch, brokers);
    }

    public virtual IStub MakeSettingsStub(object key, int id, ConnectionHandler ch, IInterfaceBrokers brokers, ISettings instance)
    {
        return new SettingsStub(key, id, ch, brokers, instance);
    }

    public virtual ISettings GetSettingsInstance(IStub stub)
    {
        return (stub as SettingsStub).Instance;
    }
    /// <summary>
    /// Color mappings follow the same three-method pattern; overriding needs the same proxy, stub
    /// and accessor pairing as elsewhere.
    /// </summary>
    public virtual IProxy MakeColorMappingsProxy(int id, ConnectionHandler ch, IInterfaceBrokers brokers)
    {
        return new ColorMappingsProxy(id, ch, brokers);
    }

    public virtual IStub MakeColorMappingsStub(object key, int id, ConnectionHandler ch, IInterfaceBrokers brokers, IColorMappings instance)
    {
        return new ColorMappingsStub(key, id, ch, brokers, instance);
    }

    public virtual IColorMappings GetColorMappingsInstance(IStub stub)
    {
        return (stub as ColorMappingsStub).Instance;
    }
    public virtual IProxy MakeColorMappingsListenerProxy(int id, ConnectionHandler ch, IInterfaceBrokers brokers)
    {
        return new ColorMappingsListenerProxy(id, ch, brokers);
    }

    public virtual IStub MakeColorMappingsListenerStub(object key, int id, ConnectionHandler ch, IInterfaceBrokers brokers, IColorMappingsListener instance)
    {
        return new ColorMappingsListenerStub(key, id, ch, brokers, instance);
    }

    public virtual IColorMappingsListener GetColorMappingsListenerInstance(IStub stub)
    {
        return (stub as ColorMappingsListenerStub).Instance;
    }
    /// <summary>
    /// Color bars and information bars each come with a listener interface, and all four have
    /// separate factories.
    /// </summary>
    public virtual IProxy MakeColorBarsProxy(int id, ConnectionHandler ch, IInterfaceBrokers brokers)
    {
        return new ColorBarsProxy(id, ch, brokers);
    }

    public virtual IStub MakeColorBarsStub(object key, int id, ConnectionHandler ch, IInterfaceBrokers brokers, IColorBars instance)
    {
        return new ColorBarsStub(key, id, ch, brokers, instance);
    }

    public virtual IColorBars GetColorBarsInstance(IStub stub)
    {
        return (stub as ColorBarsStub).Instance;
    }
    public virtual IProxy MakeColorBarListenerProxy(int id, ConnectionHandler ch, IInterfaceBrokers brokers)
    {
        return new ColorBarListenerProxy(id, ch, brokers);
    }

    public virtual IStub MakeColorBarListenerStub(object key, int id, ConnectionHandler ch, IInterfaceBrokers brokers, IColorBarListener instance)
    {
        return new ColorBarListenerStub(key, id, ch, brokers, instance);
    }

    public virtual IColorBarListener GetColorBarListenerInstance(IStub stub)
    {
        return (stub as ColorBarListenerStub).Instance;
    }
    public virtual IProxy MakeInformationBarsProxy(int id, ConnectionHandler ch, IInterfaceBrokers brokers)
    {
        return new InformationBarsProxy(id, ch, brokers);
    }

    public virtual IStub MakeInformationBarsStub(object key, int id, ConnectionHandler ch, IInterfaceBrokers brokers, IInformationBars instance)
    {
        return new InformationBarsStub(key, id, ch, brokers, instance);
    }

    public virtual IInformationBars GetInformationBarsInstance(IStub stub)
    {
        return (stub as InformationBarsStub).Instance;
    }
    public virtual IProxy MakeInformationBarListenerProxy(int id, ConnectionHandler ch, IInterfaceBrokers brokers)
    {
        return new InformationBarListenerProxy(id, ch, brokers);
    }

    public virtual IStub MakeInformationBarListenerStub(object key, int id, ConnectionHandler ch, IInterfaceBrokers brokers, IInformationBarListener instance)
    {
        return new InformationBarListenerStub(key, id, ch, brokers, instance);
    }

    public virtual IInformationBarListener GetInformationBarListenerInstance(IStub stub)
    {
        return (stub as InformationBarListenerStub).Instance;
    }
    /// <summary>
    /// Trapping presets use the same pass-through construction; a subclass may return any IProxy or
    /// IStub here as long as the matching accessor can read it back.
    /// </summary>
    public virtual IProxy MakeTrappingPresetsProxy(int id, ConnectionHandler ch, IInterfaceBrokers brokers)
    {
        return new TrappingPresetsProxy(id, ch, brokers);
    }

    public virtual IStub MakeTrappingPresetsStub(object key, int id, ConnectionHandler ch, IInterfaceBrokers brokers, ITrappingPresets instance)
    {
        return new TrappingPresetsStub(key, id, ch, brokers, instance);
    }

    public virtual ITrappingPresets GetTrappingPresetsInstance(IStub stub)
    {
        return (stub as TrappingPresetsStub).Instance;
    }
    /// <summary>
    /// ProcedureConfiguration and its listener are separate from the Configuration factories near
    /// the top, each with its own stub class to cast to.
    /// </summary>
    public virtual IProxy MakeProcedureConfigurationListenerProxy(int id, ConnectionHandler ch, IInterfaceBrokers brokers)
    {
        return new ProcedureConfigurationListenerProxy(id, ch, brokers);
    }

    public virtual IStub MakeProcedureConfigurationListenerStub(object key, int id, ConnectionHandler ch, IInterfaceBrokers brokers, IProcedureConfigurationListener instance)
    {
        return new ProcedureConfigurationListenerStub(key, id, ch, brokers, instance);
    }

    public virtual IProcedureConfigurationListener GetProcedureConfigurationListenerInstance(IStub stub)
    {
        return (stub as ProcedureConfigurationListenerStub).Instance;
    }
    public virtual IProxy MakeColorValidationListenerProxy(int id, ConnectionHandler ch, IInterfaceBrokers brokers)
    {
        return new ColorValidationListenerProxy(id, ch, brokers);
    }

    public virtual IStub MakeColorValidationListenerStub(object key, int id, ConnectionHandler ch, IInterfaceBrokers brokers, IColorValidationListener instance)
    {
        return new ColorValidationListenerStub(key, id, ch, brokers, instance);
    }

    public virtual IColorValidationListener GetColorValidationListenerInstance(IStub stub)
    {
        return (stub as ColorValidationListenerStub).Instance;
    }
    /// <summary>
    /// Color validation factories; like the rest they forward brokers so the created proxy or stub
    /// holds this broker set.
    /// </summary>
    public virtual IProxy MakeColorValidationProxy(int id, ConnectionHandler ch, IInterfaceBrokers brokers)
    {
        return new ColorValidationProxy(id, ch, brokers);
    }

    public virtual IStub MakeColorValidationStub(object key, int id, ConnectionHandler ch, IInterfaceBrokers brokers, IColorValidation instance)
    {
        return new ColorValidationStub(key, id, ch, brokers, instance);
    }

    public virtual IColorValidation GetColorValidationInstance(IStub stub)
    {
        return (stub as ColorValidationStub).Instance;
    }
    public virtual IProxy MakeProcedureConfigurationProxy(int id, ConnectionHandler ch, IInterfaceBrokers brokers)
    {
        return new ProcedureConfigurationProxy(id, ch, brokers);
    }

    public virtual IStub MakeProcedureConfigurationStub(object key, int id, ConnectionHandler ch, IInterfaceBrokers brokers, IProcedureConfiguration instance)
    {
        return new ProcedureConfigurationStub(key, id, ch, brokers, instance);
    }

    public virtual IProcedureConfiguration GetProcedureConfigurationInstance(IStub stub)
    {
        return (stub as ProcedureConfigurationStub).Instance;
    }
    /// <summary>
    /// ActionReply factories cover the IActionReply argument of IServer.CreateBackup and
    /// RestoreBackup.
    /// </summary>
    public virtual IProxy MakeActionReplyProxy(int id, ConnectionHandler ch, IInterfaceBrokers brokers)
    {
        return new ActionReplyProxy(id, ch, brokers);
    }

    public virtual IStub MakeActionReplyStub(object key, int id, ConnectionHandler ch, IInterfaceBrokers brokers, IActionReply instance)
    {
        return new ActionReplyStub(key, id, ch, brokers, instance);
    }

    /// <summary>
    /// Shares the null-cast behavior of GetServerInstance, so callers must pass a stub made by
    /// MakeActionReplyStub or another ActionReplyStub subclass.
    /// </summary>
    public virtual IActionReply GetActionReplyInstance(IStub stub)
    {
        return (stub as ActionReplyStub).Instance;
    }
}

}
