using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    ///  <![CDATA[Result status of adding color validation scenario result request]]>
    /// </summary>
    public enum AddColorValidationScenarioResult
    {
        /// <summary>
        /// Success = 0
        /// </summary>
        Success = 0, // Success
        /// <summary>
        /// NameAlreadyExists = 1
        /// </summary>
        NameAlreadyExists = 1, // NameAlreadyExists
    }
}
