using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    ///  <![CDATA[Results for copy color mappings.]]>
    /// </summary>
    public enum ColorMappingCopyResultCode
    {
        /// <summary>
        /// Success = 0
        /// </summary>
        Success = 0, 
        /// <summary>
        /// FailureOverlappingSourceColor = 1
        /// </summary>
        FailureOverlappingSourceColor = 1, 
        /// <summary>
        /// FailureMappingDoesNotExist = 2
        /// </summary>
        FailureMappingDoesNotExist = 2,
        /// <summary>
        /// FailureGroupDoesNotExist = 3
        /// </summary>
        FailureGroupDoesNotExist = 3,
        /// <summary>
        /// Failure = 4
        /// </summary>
        Failure = 4, 
    }
}
