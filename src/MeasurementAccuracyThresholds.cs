namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// Delta E 2000 limits that a measurement accuracy check is judged by.
    /// </summary>
    public class MeasurementAccuracyThresholds
    {
        public string Description { get; set; }
        public double AvgDeltaE00 { get; set; }
        public double MaxDeltaE00 { get; set; }
        public double GreenDeltaE00 { get; set; }
        public double RedDeltaE00 { get; set; }
    }
}
