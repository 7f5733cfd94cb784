using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    ///  <![CDATA[Supported chart targets]]>
    /// </summary>
    public enum ChartTargetType
    {
        /// <summary>
        /// Fogra = 0
        /// </summary>
        Fogra = 0, 
        /// <summary>
        /// Gracol2011 = 1
        /// </summary>
        Gracol2011 = 1, 
        /// <summary>
        /// Gracol2013 = 2
        /// </summary>
        Gracol2013 = 2, 
    }
}
