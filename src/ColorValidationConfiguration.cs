namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// How color validation measures.
    /// </summary>
    public class ColorValidationConfiguration
    {
        public MeasurementModeType MeasurementMode { get; set; }
        public WhitePointScalingType WhitePointScaling { get; set; }
    }
}
