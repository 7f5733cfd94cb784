using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    ///  <![CDATA[Supported continents]]>
    /// </summary>
    public enum Continent
    {
        /// <summary>
        /// Europe = 0
        /// </summary>
        Europe = 0, 
        /// <summary>
        /// Us = 1
        /// </summary>
        Us = 1, 
    }
}
