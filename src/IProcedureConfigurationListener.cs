/*
 * Receives threshold changes keyed by SensorType. A change arrives either as the whole threshold
 * set or as only the measurement accuracy part or the pure paperwhite CMYK part.
 */
namespace Ixvera.IFace.Colori
{
   public interface IProcedureConfigurationListener
   {
      void ProcedureConfigurationChanged(SensorType sensor, ProcedureConfigurationThresholds procedureConfiguration);
      void MeasurementAccuracyThresholdsChanged(SensorType sensor, MeasurementAccuracyThresholds measurementAccuracy);
      void PurePaperwhiteCmykThresholdsChanged(SensorType sensor, PurePaperwhiteCmykThresholds purePaperwhiteCmyk);
   }
}
