namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// The tolerance of one color validation metric.
    /// </summary>
    public class ColorValidationMetricThreshold
    {
        public ColorValidationType Type { get; set; }
        public ValidationTolerance Tolerance { get; set; }
    }
}
