/*
 * Extends the print quality settings broker contract with one extra broker for this namespace.
 */
namespace Ixvera.IFace.Colori
{
   public interface IInterfaceBrokers : Ixvera.IFace.Printqualitysettings.IInterfaceBrokers
   {
      InterfaceBroker Colori { get; }
   }
}
