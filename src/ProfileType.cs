/*
 * Names the profile color spaces: plain RGB or CMYK, or a conversion from RGB or CMYK to CMYK.
 */
namespace Ixvera.IFace.Colori
{
   public enum ProfileType
   {
      RGB,
      CMYK,
      RGB2CMYK,
      CMYK2CMYK
   }
}
