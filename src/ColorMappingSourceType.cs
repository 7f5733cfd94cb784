using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    ///  <![CDATA[Enumeration of possible source color definitions]]>
    /// </summary>
    public enum ColorMappingSourceType
    {

        /// <summary>
        /// RGB = 0
        /// </summary>
        RGB = 0, // RGB
        /// <summary>
        /// CMYK = 1
        /// </summary>
        CMYK = 1, // CMYK
        /// <summary>
        /// Spotcolor = 2
        /// </summary>
        Spotcolor = 2, // SPOTCOLOR
    }
}
