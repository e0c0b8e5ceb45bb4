/*
 * Orders chart positions and pending orders so that the item selected in the chart context comes
 * first and the rest follow, newest update first.
 */
using Mobile.Domain.Instrumentation;
using Mobile.Domain.Repositories.Collections.Sorting;
using Mobile.Domain.Trading;
using Mobile.ViewModels.Chart.FullScreenChart;

namespace Mobile.ViewModels.Chart.Trades
{
    public class PositionAndOrderComparer : ComparerBase<IDomainObjectWithId>
	{
		private readonly IThreadSafeChartContext _threadSafeChartContext;

		public PositionAndOrderComparer(IThreadSafeChartContext threadSafeChartContext)
		{
			_threadSafeChartContext = threadSafeChartContext;
		}

		protected override int CompareNotNullValues(IDomainObjectWithId x, IDomainObjectWithId y)
		{
			if (x == _threadSafeChartContext.SelectedPriceScrollableItemContext.MainThreadValue)
			{
				return -1;
			}

			if (y == _threadSafeChartContext.SelectedPriceScrollableItemContext.MainThreadValue)
			{
				return 1;
			}

			// These casts require both items to implement IHasUtcLastUpdateTime; otherwise an
			// InvalidCastException is thrown.
			var one = (IHasUtcLastUpdateTime) x;
			var two = (IHasUtcLastUpdateTime) y;

			// The arguments are reversed to sort in descending order, so a later update time sorts
			// before an earlier one.
			return two.UtcLastUpdateTime.CompareTo(one.UtcLastUpdateTime);
		}
	}
}
