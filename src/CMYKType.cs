namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// CMYK values as doubles.
    /// </summary>
    public class CMYKType
    {
        public double C { get; set; }
        public double M { get; set; }
        public double Y { get; set; }
        public double K { get; set; }
    }
}
