using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    ///  <![CDATA[Results for remove one or more color mappings.]]>
    /// </summary>
    public enum ColorMappingRemoveResultCode
    {
        /// <summary>
        /// Success = 0
        /// </summary>
        Success = 0, 
        /// <summary>
        /// Failure = 1
        /// </summary>
        Failure = 1, 
    }
}
