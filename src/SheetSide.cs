/*
 * Names the front and back sides of a sheet.
 */
namespace Ixvera.IFace.Colori
{
   public enum SheetSide
   {
      Front,
      Back
   }
}
