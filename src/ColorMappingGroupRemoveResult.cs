namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// Outcome code of the request and the id it concerns.
    /// </summary>
    public class ColorMappingGroupRemoveResult
    {
        public ColorMappingGroupRemoveResultCode ResultCode { get; set; }
        public int Id { get; set; }
    }
}
