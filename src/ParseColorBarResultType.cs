/*
 * Gives the outcome of parsing a color bar, separating an invalid file from any other failure.
 */
namespace Ixvera.IFace.Colori
{
   public enum ParseColorBarResultType
   {
      Success,
      FailureInvalidFile,
      Failure
   }
}
