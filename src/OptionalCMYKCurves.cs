namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// CMYK curves that may be left out (Curves null: not given).
    /// </summary>
    public class OptionalCMYKCurves
    {
        public CMYKCurves Curves { get; set; }
    }
}
