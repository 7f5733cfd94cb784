namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// Outcome of looking up an information bar; InformationBar is null when it was not found.
    /// </summary>
    public class GetInformationBarResult
    {
        public BarResultType ResultType { get; set; }
        public InformationBar InformationBar { get; set; }
    }
}
