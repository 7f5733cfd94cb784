namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// A color bar, known by its id and name.
    /// </summary>
    public class ColorBar
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
