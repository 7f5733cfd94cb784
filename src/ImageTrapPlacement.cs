/*
 * Lists the placement choices for image traps: center, choke, normal or spread.
 */
namespace Ixvera.IFace.Colori
{
   public enum ImageTrapPlacement
   {
      Center,
      Choke,
      Normal,
      Spread
   }
}
