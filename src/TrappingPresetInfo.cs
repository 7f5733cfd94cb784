namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// A trapping preset by name, and whether it is the default.
    /// </summary>
    public class TrappingPresetInfo
    {
        public string Name { get; set; }
        public bool IsDefault { get; set; }
    }
}
