namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// One control point of a curve.
    /// </summary>
    public struct CurveControlPoint
    {
        public int X { get; set; }
        public int Y { get; set; }
    }
}
