/*
 * A single-line indicator's series is named after the indicator alone, with null giving an empty
 * string. Any other count, e.g. 2 with "MACD" and "Signal", gives "MACD Signal".
 */
using Core.Container;

namespace Mobile.AlgoModel.Series
{
    [Export(typeof(IDataSeriesNameProvider), InstanceKind.Default)]
    public class DataSeriesNameProvider : IDataSeriesNameProvider
    {
        public string GetDataSeriesName(string lineType, string indicatorUniqueName, int linesCount)
        {
            if (linesCount == 1)
                return indicatorUniqueName ?? string.Empty;
            return indicatorUniqueName + " " + lineType;
        }
    }
}
