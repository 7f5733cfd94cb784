using System.Collections.Generic;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// An information bar: its id, name and the fields it prints.
    /// </summary>
    public class InformationBar
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public List<InformationBarField> Fields { get; set; }
    }
}
