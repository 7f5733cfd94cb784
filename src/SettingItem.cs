using System.Collections.Generic;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// A setting key and its values.
    /// </summary>
    public class SettingItem
    {
        public string Key { get; set; }
        public List<string> Values { get; set; }
    }
}
