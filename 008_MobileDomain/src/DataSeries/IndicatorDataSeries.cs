/*
 * Numeric series for one indicator line, tagged with a line type.
 */
using System;
using Core.Tools.Threading;

namespace Mobile.Domain.DataSeries
{
    public class IndicatorDataSeries : NumericDataSeries
    {
        /// <summary>
        /// The identity is a fresh GUID for each instance, so series that share a line type stay
        /// distinct.
        /// </summary>
        public IndicatorDataSeries(string lineType, ThreadKind threadKind = ThreadKind.Background) : base(Guid.NewGuid().ToString(),
            threadKind)
        {
            LineType = lineType;
        }

        public string LineType { get; }
    }
}
