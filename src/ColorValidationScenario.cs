using System.Collections.Generic;

namespace Ixvera.IFace.Colori
{
    /// <summary>
    /// A color validation scenario: its chart target and metric thresholds.
    /// </summary>
    public class ColorValidationScenario
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public ChartTargetType ChartTarget { get; set; }
        public List<ColorValidationMetricThreshold> MetricThresholds { get; set; }
    }
}
