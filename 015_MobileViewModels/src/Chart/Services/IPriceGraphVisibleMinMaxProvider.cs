/*
 * Computes the price graph's visible min-max range for an x coordinate up to a maximum visible
 * index, or null.
 */
using Core.Container;
using Mobile.AlgoModel.DataManager;
using Mobile.Domain.DataSeries;
using Mobile.ViewModels.Chart.FullScreenChart;
using Mobile.ViewModels.Extensions;
using System;

namespace Mobile.ViewModels.Chart.Services;

public interface IPriceGraphVisibleMinMaxProvider
{
    MinMax? Calculate(ChartXCoordinate xCoordinate, int maxVisibleIndex);
}
