using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    ///  <![CDATA[Results for remove one or more color mapping groups]]>
    /// </summary>
    public enum ColorMappingGroupRemoveResultCode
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
