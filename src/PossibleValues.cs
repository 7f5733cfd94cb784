using System.Collections.Generic;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// The possible values of settings, one list each.
    /// </summary>
    public class PossibleValues
    {
        public List<List<string>> Values { get; set; }
    }
}
