/*
 * Classifies a profile as input or output, as returned by IProfile.GetProfileClass.
 */
namespace Ixvera.IFace.Colori
{
   public enum ProfileClass
   {
      INPUT,
      OUTPUT
   }
}
