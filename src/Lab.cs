namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// A CIE Lab color.
    /// </summary>
    public struct Lab
    {
        public double L { get; set; }
        public double A { get; set; }
        public double B { get; set; }
    }
}
