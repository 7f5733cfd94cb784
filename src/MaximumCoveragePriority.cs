/*
 * Gives a two-way choice between color and resolution as the maximum coverage priority.
 */
namespace Ixvera.IFace.Colori
{
   public enum MaximumCoveragePriority
   {
      Color,
      Resolution
   }
}
