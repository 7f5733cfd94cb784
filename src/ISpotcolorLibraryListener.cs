/*
 * Receives notices when a library is added, changed or removed, each carrying the affected
 * ISpotcolorLibrary.
 */
namespace Ixvera.IFace.Colori
{
   public interface ISpotcolorLibraryListener
   {
      void LibraryAdded(ISpotcolorLibrary library);
      void LibraryChanged(ISpotcolorLibrary library);
      void LibraryRemoved(ISpotcolorLibrary library);
   }
}
