/*
 * Stores, reads and clears conversion data per string key. Setting data takes a file path and
 * reports the outcome through an IConversionDataListener instead of a return value.
 */
namespace Ixvera.IFace.Colori
{
   public interface IConversionData
   {
      string GetIlsConversionData(string key);
      void SetIlsConversionData(string key, string filePath, IConversionDataListener listener);
      void ClearIlsConversionData(string key);
   }
}
