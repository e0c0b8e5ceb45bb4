/*
 * Contract that produces the colour parameter rows listed under one colour settings tab, as
 * IChartColorsParameterViewModel instances.
 */
using Core.Container;
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Chart;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.TickCharts;
using Mobile.ViewModels.Commands;
using System;
using System.Collections.Generic;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.ColorSettings;

public interface IChartColorsParametersSheetElementCollectionFactory
{
    IEnumerable<IChartColorsParameterViewModel> Create(ChartColorsTabs tab);
}
