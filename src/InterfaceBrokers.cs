/*
 * Holds one default InterfaceBroker, built in the constructor and exposed read-only as Colori for
 * the connector and marshallers.
 */
using System.Xml.Serialization;

using Ixvera.Proglibs.Dus;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
public class InterfaceBrokers : IInterfaceBrokers, Ixvera.IFace.Printqualitysettings.IInterfaceBrokers
{ 
    public InterfaceBrokers()
    {
        Colori = new InterfaceBroker();
    }  

    public InterfaceBroker Colori
    {
        get;
    }
}
}
