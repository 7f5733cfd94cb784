namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// One field of an information bar and its text.
    /// </summary>
    public class InformationBarField
    {
        public InformationBarFieldId FieldId { get; set; }
        public string Text { get; set; }
    }
}
