using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    ///  <![CDATA[Results for update ones or more color mappings.]]>
    /// </summary>
    public enum ColorMappingUpdateResultCode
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
        /// FailureTargetSpotcolorNotAllowed = 3
        /// </summary>
        FailureTargetSpotcolorNotAllowed = 3, 
        /// <summary>
        /// FailureSourceSpotcolorNotAllowed = 4
        /// </summary>
        FailureSourceSpotcolorNotAllowed = 4,
        /// <summary>
        /// FailureTargetSpotcolorDoesNotExist = 5
        /// </summary>
        FailureTargetSpotcolorDoesNotExist = 5,
        /// <summary>
        /// FailureSourceSpotcolorDoesNotExist = 6
        /// </summary>
        FailureSourceSpotcolorDoesNotExist = 6,
        /// <summary>
        /// FailureGroupDoesNotExist = 7
        /// </summary>
        FailureGroupDoesNotExist = 7,
        /// <summary>
        /// Failure = 8
        /// </summary>
        Failure = 8, 
    }
}
