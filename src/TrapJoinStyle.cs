/*
 * Names the three trap join styles: bevel, miter or round.
 */
namespace Ixvera.IFace.Colori
{
   public enum TrapJoinStyle
   {
      Bevel,
      Miter,
      Round
   }
}
