/*
 * Tells whether a spot color library is factory installed, custom or imported.
 */
namespace Ixvera.IFace.Colori
{
   public enum SpotcolorLibraryType
   {
      FactoryInstalled,
      Custom,
      Imported
   }
}
