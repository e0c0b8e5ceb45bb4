/*
 * Boolean data series whose base receives false as its second argument, alongside the identity and
 * thread kind.
 */
using Core.Tools.Threading;

namespace Mobile.Domain.DataSeries
{
    public class BooleanDataSeries : WritableDataSeries<bool>, IReadOnlyDataSeries<bool>
    {
        public BooleanDataSeries(string identity, ThreadKind threadKind = ThreadKind.Background) : base(identity, false, threadKind)
        {
        }
    }
}
