namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// A CM set name and the name it is mapped to.
    /// </summary>
    public class CmSetNameMapping
    {
        public string CmSetName { get; set; }
        public string MappedName { get; set; }
    }
}
