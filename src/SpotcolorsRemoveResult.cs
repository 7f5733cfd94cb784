/*
 * Gives the removal outcome for spot colors, separating predefined colors and colors in use by a
 * color mapping from other failures.
 */
namespace Ixvera.IFace.Colori
{
   public enum SpotcolorsRemoveResult
   {
      Success,
      FailurePredefined,
      FailureInUseColorMapping,
      Failure
   }
}
