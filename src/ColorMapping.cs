namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// A mapping of one source color (RGB, CMYK or spot color, as SourceType says) to a target spot color.
    /// </summary>
    public class ColorMapping
    {
        public int Id { get; set; }
        public ColorMappingSourceType SourceType { get; set; }
        public RGB SourceRgb { get; set; }
        public CMYK SourceCmyk { get; set; }
        public string SourceSpotcolor { get; set; }
        public string TargetSpotcolor { get; set; }
    }
}
