using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    ///  <![CDATA[ Document type]]>
    /// </summary>
    public enum FileType
    {
        /// <summary>
        /// PDF = 0
        /// </summary>
        PDF = 0, // PDF
        /// <summary>
        /// EPS = 1
        /// </summary>
        EPS = 1, // EPS
        /// <summary>
        /// PNG = 2
        /// </summary>
        PNG = 2, // PNG
    }
}
