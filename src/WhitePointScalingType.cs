/*
 * Lists the white point scaling choices: absolute, relative or SCCA.
 */
namespace Ixvera.IFace.Colori
{
   public enum WhitePointScalingType
   {
      Absolute,
      Relative,
      SCCA
   }
}
