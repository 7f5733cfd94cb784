namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// Device RGB values as ints.
    /// </summary>
    public struct RGB
    {
        public int R { get; set; }
        public int G { get; set; }
        public int B { get; set; }
    }
}
