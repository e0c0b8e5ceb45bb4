/*
 * Contract for ordering chart frame period view models as an items comparer; Compare accepts null
 * on either side.
 */
using Core.Container;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.Repositories.Collections.Sorting;
using System;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.ChartFrameDateRange;

public interface IChartFramePeriodItemComparer : IItemsComparer<IChartFramePeriodViewModelBase>
{
	int Compare(IChartFramePeriodViewModelBase? x, IChartFramePeriodViewModelBase? y);
}
