namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// An input profile: its type and name.
    /// </summary>
    public class InputProfile
    {
        public ProfileType ProfileType { get; set; }
        public string Name { get; set; }
    }
}
