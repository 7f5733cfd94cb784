/*
 * Names the two sensors that IProcedureConfiguration uses as keys for its thresholds.
 */
namespace Ixvera.IFace.Colori
{
   public enum SensorType
   {
      I1,
      ILS
   }
}
