namespace Mobile.ViewModels.Chart.Context
{
    /// <summary>
    /// Platform sizes the chart panels lay out with, in pixels.
    /// </summary>
    public interface IDimensions
    {
        double IndicatorPanelVerticalPadding { get; }

        /// <summary>
        /// The distance between horizontal grid lines.
        /// </summary>
        double VerticalGridStep { get; }
    }
}
