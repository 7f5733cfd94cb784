namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// A spot color by name and its Lab value.
    /// </summary>
    public class SpotColorData
    {
        public string Name { get; set; }
        public Lab Lab { get; set; }
    }
}
