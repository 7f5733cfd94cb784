namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// Outcome of parsing a color bar; ColorBar is null when parsing failed.
    /// </summary>
    public class ParseColorBarResult
    {
        public ParseColorBarResultType ResultType { get; set; }
        public ColorBar ColorBar { get; set; }
    }
}
