using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    ///  <![CDATA[Results for update one or more color mappings groups.]]>
    /// </summary>
    public enum ColorMappingGroupUpdateResultCode
    {
        /// <summary>
        /// Success = 0
        /// </summary>
        Success = 0, 
        /// <summary>
        /// FailureNonUniqueName = 1
        /// </summary>
        FailureNonUniqueName = 1, 
        /// <summary>
        /// FailureGroupDoesNotExist = 2
        /// </summary>
        FailureGroupDoesNotExist = 2,
        /// <summary>
        /// Failure = 3
        /// </summary>
        Failure = 3, 
    }
}
