namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// A halftone together with the sheet side it applies to.
    /// </summary>
    public class HalftoneSheetSide
    {
        public string Halftone { get; set; }
        public SheetSide SheetSide { get; set; }
    }
}
