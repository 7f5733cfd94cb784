/*
 * Callback contract with a single notice that the configuration has changed.
 */
namespace Ixvera.IFace.Colori
{
   public interface ISubscriber
   {
      void OnConfigurationChange();
   }
}
