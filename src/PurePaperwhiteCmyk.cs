namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// The measured paper white and pure CMYK values.
    /// </summary>
    public class PurePaperwhiteCmyk
    {
        public CMYK Cmyk { get; set; }
    }
}
