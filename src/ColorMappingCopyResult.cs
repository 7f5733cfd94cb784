namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// Outcome code of the request and the id it concerns.
    /// </summary>
    public class ColorMappingCopyResult
    {
        public ColorMappingCopyResultCode ResultCode { get; set; }
        public int Id { get; set; }
    }
}
