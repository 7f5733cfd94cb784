namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// The curves a calibration aims at.
    /// </summary>
    public class CalibrationTarget
    {
        public CMYKCurves Curves { get; set; }
    }
}
