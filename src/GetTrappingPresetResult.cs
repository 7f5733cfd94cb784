namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// Outcome of looking up a trapping preset; TrappingSettings is null when it was not found.
    /// </summary>
    public class GetTrappingPresetResult
    {
        public bool Ok { get; set; }
        public TrappingSettings TrappingSettings { get; set; }
    }
}
