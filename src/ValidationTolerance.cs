namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// A tolerance value and the number of decimals it is shown with.
    /// </summary>
    public class ValidationTolerance
    {
        public int Value { get; set; }
        public int NumberOfDecimals { get; set; }
    }
}
