namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// An output profile: its type and path.
    /// </summary>
    public class OutputProfile
    {
        public ProfileType ProfileType { get; set; }
        public string Path { get; set; }
    }
}
