using System;
using Mobile.ViewModels.Chart.Panels;
using Mobile.ViewModels.Chart.Panels.Indicators;

namespace Mobile.ViewModels.Chart.Services;

public interface IIndicatorPanelMinMaxProvider
{
    MinMax? TryToCalculate(IPanelViewModel panelViewModel, IUIThreadIndicatorInstance indicatorInstance);
}
