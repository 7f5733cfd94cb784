namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// Limits for the paper white and the pure C, M, Y and K patches.
    /// </summary>
    public class PurePaperwhiteCmykThresholds
    {
        public string Description { get; set; }
        public double Paperwhite { get; set; }
        public double C { get; set; }
        public double M { get; set; }
        public double Y { get; set; }
        public double K { get; set; }
    }
}
