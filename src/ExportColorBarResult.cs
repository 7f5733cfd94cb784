namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// Outcome of exporting a color bar and the path it was written to.
    /// </summary>
    public class ExportColorBarResult
    {
        public BarResultType ResultType { get; set; }
        public string Path { get; set; }
    }
}
