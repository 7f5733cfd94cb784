namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// The settings of a trapping preset.
    /// </summary>
    public class TrappingSettings
    {
        public ImageTrapPlacement ImageTrapPlacement { get; set; }
        public TrapEndStyle TrapEndStyle { get; set; }
        public TrapJoinStyle TrapJoinStyle { get; set; }
    }
}
