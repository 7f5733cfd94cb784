/*
 * Exposes a spot color library's name, description and type, where both setters return a bool.
 */
namespace Ixvera.IFace.Colori
{
   public interface ISpotcolorLibrary
   {
      string GetName();
      bool SetName(string newName);
      string GetDescription();
      bool SetDescription(string newName);
      SpotcolorLibraryType GetLibraryType();
   }
}
