namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// Outcome of adding a bar and the id it was given.
    /// </summary>
    public class AddBarResult
    {
        public BarResultType ResultType { get; set; }
        public int Id { get; set; }
    }
}
