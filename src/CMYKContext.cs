namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// A CMYK value with the CM set, halftone and tint it is converted in.
    /// </summary>
    public class CMYKContext
    {
        public string CMSet { get; set; }
        public string Halftone { get; set; }
        public int Tint { get; set; }
        public CMYKType Cmyk { get; set; }
    }
}
