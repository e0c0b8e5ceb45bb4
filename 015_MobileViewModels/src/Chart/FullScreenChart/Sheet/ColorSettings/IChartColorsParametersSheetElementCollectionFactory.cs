using System;
using System.Collections.Generic;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.ColorSettings;

public interface IChartColorsParametersSheetElementCollectionFactory
{
    IEnumerable<IChartColorsParameterViewModel> Create(ChartColorsTabs tab);
}
