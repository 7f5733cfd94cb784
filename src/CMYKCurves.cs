using System.Collections.Generic;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// One curve per ink channel.
    /// </summary>
    public class CMYKCurves
    {
        public List<int> C { get; set; }
        public List<int> M { get; set; }
        public List<int> Y { get; set; }
        public List<int> K { get; set; }
    }
}
