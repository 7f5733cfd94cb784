using System.Collections.Generic;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// Named curve settings: the control points of each ink channel.
    /// </summary>
    public class CmykCurveSettings
    {
        public string Name { get; set; }
        public List<CurveControlPoint> C { get; set; }
        public List<CurveControlPoint> M { get; set; }
        public List<CurveControlPoint> Y { get; set; }
        public List<CurveControlPoint> K { get; set; }
    }
}
