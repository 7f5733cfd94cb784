namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// Device CMYK values as ints.
    /// </summary>
    public struct CMYK
    {
        public int C { get; set; }
        public int M { get; set; }
        public int Y { get; set; }
        public int K { get; set; }
    }
}
