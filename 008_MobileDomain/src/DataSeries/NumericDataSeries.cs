/*
 * Double-valued data series; its base is given double.NaN, not zero, as its second argument.
 */
using Core.Tools.Threading;

namespace Mobile.Domain.DataSeries
{
    public class NumericDataSeries : WritableDataSeries<double>, IReadOnlyDataSeries<double>
    {
        public NumericDataSeries(string identity, ThreadKind threadKind = ThreadKind.Background) : base(identity, double.NaN, threadKind)
        {
        }
    }
}
