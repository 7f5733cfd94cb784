namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// The media a calibration is made for.
    /// </summary>
    public class MediaSpecification
    {
        public string Name { get; set; }
    }
}
