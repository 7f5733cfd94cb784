namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// Outcome of looking up a color bar; ColorBar is null when it was not found.
    /// </summary>
    public class GetColorBarResult
    {
        public BarResultType ResultType { get; set; }
        public ColorBar ColorBar { get; set; }
    }
}
