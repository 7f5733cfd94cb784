/*
 * Receives the outcome of a SetIlsConversionData call as a single success flag.
 */
namespace Ixvera.IFace.Colori
{
   public interface IConversionDataListener
   {
      void ConversionDataSet(bool successful);
   }
}
