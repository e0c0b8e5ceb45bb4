using System;
using System.Linq;
using Mobile.ViewModels.Chart.Panels.Indicators;

namespace Mobile.ViewModels.Chart.Services;

public interface IIndicatorPanelYTransformationCalculationService
{
    IYTransformation Calculate(IIndicatorPanelViewModel panelViewModel);
}
