/*
 * Tries to compute an indicator instance's min-max range within a panel view model. It returns
 * null when there is no result.
 */
using Core.Container;
using Mobile.Domain.DataSeries;
using Mobile.ViewModels.Chart.Context.ViewPort;
using System;
using Mobile.ViewModels.Chart.Panels;
using Mobile.ViewModels.Chart.Panels.Indicators;

namespace Mobile.ViewModels.Chart.Services;

public interface IIndicatorPanelMinMaxProvider
{
    MinMax? TryToCalculate(IPanelViewModel panelViewModel, IUIThreadIndicatorInstance indicatorInstance);
}
