/*
 * Holds a description and six double limits, an average and a maximum for each of DeltaLK,
 * DeltaLCmy and DeltaChCmy, as plain settable properties.
 */
namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// Limits of the G7 grayscale compliance check.
    /// </summary>
    public class G7GrayscaleComplianceTresholds
    {
        public string Description { get; set; }
        public double AvgDeltaLK { get; set; }
        public double AvgDeltaLCmy { get; set; }
        public double AvgDeltaChCmy { get; set; }
        public double MaxDeltaLK { get; set; }
        public double MaxDeltaLCmy { get; set; }
        public double MaxDeltaChCmy { get; set; }
    }
}
