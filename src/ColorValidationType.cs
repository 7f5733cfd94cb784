using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    ///  <![CDATA[Type belonging to color validation settings item]]>
    /// </summary>
    public enum ColorValidationType
    {
        /// <summary>
        /// SubstrateDeltaE76 = 0
        /// </summary>
        SubstrateDeltaE76 = 0, 
        /// <summary>
        /// SubstrateDeltaE00 = 1
        /// </summary>
        SubstrateDeltaE00 = 1, 
        /// <summary>
        /// MaxDeltaE76 = 2
        /// </summary>
        MaxDeltaE76 = 2, 
        /// <summary>
        /// MaxDeltaE00 = 3
        /// </summary>
        MaxDeltaE00 = 3, 
        /// <summary>
        /// AverageDeltaE76 = 4
        /// </summary>
        AverageDeltaE76 = 4, 
        /// <summary>
        /// AverageDeltaE00 = 5
        /// </summary>
        AverageDeltaE00 = 5, 
        /// <summary>
        /// Percentile95DeltaE76 = 6
        /// </summary>
        Percentile95DeltaE76 = 6, 
        /// <summary>
        /// Percentile95DeltaE00 = 7
        /// </summary>
        Percentile95DeltaE00 = 7, 
        /// <summary>
        /// MaxCmykSolidsDeltaE76 = 8
        /// </summary>
        MaxCmykSolidsDeltaE76 = 8, 
        /// <summary>
        /// MaxCmykSolidsDeltaE00 = 9
        /// </summary>
        MaxCmykSolidsDeltaE00 = 9, 
        /// <summary>
        /// MaxCmykSolidsDeltaDtw = 10
        /// </summary>
        MaxCmykSolidsDeltaDtw = 10, 
        /// <summary>
        /// MaxCmykSolidsDeltaH = 11
        /// </summary>
        MaxCmykSolidsDeltaH = 11, 
        /// <summary>
        /// MaxCmykRgbSolidsDeltaDtw = 12
        /// </summary>
        MaxCmykRgbSolidsDeltaDtw = 12, 
        /// <summary>
        /// MaxCmykRgbSolidsDeltaH = 13
        /// </summary>
        MaxCmykRgbSolidsDeltaH = 13, 
        /// <summary>
        /// MaxCmyRgbSolidsDeltaH = 14
        /// </summary>
        MaxCmyRgbSolidsDeltaH = 14, 
        /// <summary>
        /// MaxCmySolidsDeltaE76 = 15
        /// </summary>
        MaxCmySolidsDeltaE76 = 15, 
        /// <summary>
        /// MaxCmySolidsDeltaE00 = 16
        /// </summary>
        MaxCmySolidsDeltaE00 = 16, 
        /// <summary>
        /// MaxCmySolidsDeltaH = 17
        /// </summary>
        MaxCmySolidsDeltaH = 17, 
        /// <summary>
        /// MaxRgbOverprintsDeltaE76 = 18
        /// </summary>
        MaxRgbOverprintsDeltaE76 = 18, 
        /// <summary>
        /// MaxRgbOverprintsDeltaE00 = 19
        /// </summary>
        MaxRgbOverprintsDeltaE00 = 19, 
        /// <summary>
        /// MaxRgbOverprintsDeltaDtw = 20
        /// </summary>
        MaxRgbOverprintsDeltaDtw = 20, 
        /// <summary>
        /// AverageCompGrayDeltaH = 21
        /// </summary>
        AverageCompGrayDeltaH = 21, 
        /// <summary>
        /// MaxCompGrayDeltaH = 22
        /// </summary>
        MaxCompGrayDeltaH = 22, 
        /// <summary>
        /// AverageCompGrayDeltaCh = 23
        /// </summary>
        AverageCompGrayDeltaCh = 23, 
        /// <summary>
        /// MaxCompGrayDeltaCh = 24
        /// </summary>
        MaxCompGrayDeltaCh = 24, 
        /// <summary>
        /// AverageWeightedCompGrayDeltaCh = 25
        /// </summary>
        AverageWeightedCompGrayDeltaCh = 25, 
        /// <summary>
        /// MaxWeightedCompGrayDeltaCh = 26
        /// </summary>
        MaxWeightedCompGrayDeltaCh = 26, 
        /// <summary>
        /// AverageCompGrayDeltaL = 27
        /// </summary>
        AverageCompGrayDeltaL = 27, 
        /// <summary>
        /// MaxCompGrayDeltaL = 28
        /// </summary>
        MaxCompGrayDeltaL = 28, 
        /// <summary>
        /// AverageWeightedCompGrayDeltaL = 29
        /// </summary>
        AverageWeightedCompGrayDeltaL = 29, 
        /// <summary>
        /// MaxWeightedCompGrayDeltaL = 30
        /// </summary>
        MaxWeightedCompGrayDeltaL = 30, 
        /// <summary>
        /// AverageKonlyDeltaL = 31
        /// </summary>
        AverageKonlyDeltaL = 31, 
        /// <summary>
        /// MaxKonlyDeltaL = 32
        /// </summary>
        MaxKonlyDeltaL = 32, 
        /// <summary>
        /// AverageWeightedKonlyDeltaL = 33
        /// </summary>
        AverageWeightedKonlyDeltaL = 33, 
        /// <summary>
        /// MaxWeightedKonlyDeltaL = 34
        /// </summary>
        MaxWeightedKonlyDeltaL = 34, 
        /// <summary>
        /// BlackPointDeltaL = 35
        /// </summary>
        BlackPointDeltaL = 35, 
    }
}
