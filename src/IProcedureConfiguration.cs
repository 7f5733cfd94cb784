/*
 * Holds procedure thresholds per sensor. Callers read all thresholds by SensorType and update the
 * measurement accuracy group or the pure paperwhite CMYK group separately, each update returning a
 * bool. Listeners register under a client string.
 */
namespace Ixvera.IFace.Colori
{
   public interface IProcedureConfiguration
   {
      void Subscribe(string client, IProcedureConfigurationListener listener);
      void Unsubscribe(IProcedureConfigurationListener listener);

      ProcedureConfigurationThresholds GetProcedureConfiguration(SensorType sensor);
      bool UpdateMeasurementAccuracyThresholds(SensorType sensor, MeasurementAccuracyThresholds measurementAccuracy);
      bool UpdatePurePaperwhiteCmykThresholds(SensorType sensor, PurePaperwhiteCmykThresholds purePaperwhiteCmyk);
   }
}
