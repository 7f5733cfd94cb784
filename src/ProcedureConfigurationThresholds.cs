namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// The thresholds of a procedure; the G7 grayscale block is optional (null: not given).
    /// </summary>
    public class ProcedureConfigurationThresholds
    {
        public MeasurementAccuracyThresholds MeasurementAccuracyThresholds { get; set; }
        public PurePaperwhiteCmykThresholds PurePaperwhiteCmykThresholds { get; set; }
        public G7GrayscaleComplianceTresholds G7GrayscaleComplianceTresholds { get; set; }
    }
}
