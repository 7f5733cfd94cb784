/*
 * Names the two measurement modes, M0 and M1, as enum values.
 */
namespace Ixvera.IFace.Colori
{
   public enum MeasurementModeType
   {
      M0,
      M1
   }
}
