namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// Outcome code of the request and the id it concerns.
    /// </summary>
    public class ColorMappingUpdateResult
    {
        public ColorMappingUpdateResultCode ResultCode { get; set; }
        public int Id { get; set; }
    }
}
