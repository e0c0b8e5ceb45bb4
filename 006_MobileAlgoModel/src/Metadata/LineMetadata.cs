/*
 * A plain settable description of one indicator output line: its type, thickness, colour, target
 * property, plot type, auto-scale use and JSON name, with no logic.
 */
using Core.Tools.System;
using Mobile.Domain.Chart;

namespace Mobile.AlgoModel.Metadata
{
    public class LineMetadata
    {
        public string Type { get; set; }
        public float Thickness { get; set; }
        public Argb Argb { get; set; }
        public string TargetProperty { get; set; }
        public PlotType PlotType { get; set; }
        public bool IsUsedInAutoScale { get; set; }
        public string JsonPropertyName { get; set; }
    }
}
