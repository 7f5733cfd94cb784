using System.Collections.Generic;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// A named group of color mappings.
    /// </summary>
    public class ColorMappingGroup
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public List<ColorMapping> ColorMappings { get; set; }
    }
}
