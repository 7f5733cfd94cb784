using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    ///  <![CDATA[ Examine bar state.]]>
    /// </summary>
    public enum BarResultType
    {
        /// <summary>
        /// Success = 0
        /// </summary>
        Success = 0, // Success
        /// <summary>
        /// FailureNonExistent = 1
        /// </summary>
        FailureNonExistent = 1, // FAILURE_NON_EXISTENT
        /// <summary>
        /// FailureNonUniqueName = 2
        /// </summary>
        FailureNonUniqueName = 2, // FAILURE_NON_UNIQUE_NAME
        /// <summary>
        /// FailureFactoryInstalled = 3
        /// </summary>
        FailureFactoryInstalled = 3, // FAILURE_FACTORY_INSTALLED
        /// <summary>
        /// Failure = 4
        /// </summary>
        Failure = 4, // FAILURE
    }
}
