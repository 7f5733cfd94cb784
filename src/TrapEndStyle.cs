/*
 * Names the two trap end styles, miter or overlap.
 */
namespace Ixvera.IFace.Colori
{
   public enum TrapEndStyle
   {
      Miter,
      Overlap
   }
}
