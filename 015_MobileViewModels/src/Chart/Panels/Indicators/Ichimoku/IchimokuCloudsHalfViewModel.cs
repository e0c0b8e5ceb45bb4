/*
 * Holds a top and a low line and tells, index by index, whether the area between them is filled.
 */
namespace Mobile.ViewModels.Chart.Panels.Indicators.Ichimoku
{
    public sealed class IchimokuCloudsHalfViewModel : IIchimokuCloudsHalfViewModel
    {
        public IchimokuCloudsHalfViewModel(IIndicatorLineViewModel topLine, IIndicatorLineViewModel lowLine)
        {
            TopLine = topLine;
            LowLine = lowLine;
        }

        public IIndicatorLineViewModel TopLine { get; }

        public IIndicatorLineViewModel LowLine { get; }

        public bool IsFilledAt(int index)
        {
            // An index out of range for either series counts as unfilled, so series of unequal
            // length stop filling where the shorter one ends.
            if (index < 0 || index >= TopLine.DataSeries.Count || index >= LowLine.DataSeries.Count)
            {
                return false;
            }

            var top = TopLine.DataSeries[index];
            var low = LowLine.DataSeries[index];
            // Filled only when both values exist and top is strictly higher: top 1.2 over low 1.1
            // fills, while equal values or any NaN do not.
            return !double.IsNaN(top) && !double.IsNaN(low) && top > low;
        }

        /// <summary>
        /// The lines belong to the panel's line collection, which disposes them.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
