/*
 * Computes the Y transformation for an indicator panel view model.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Context;
using System;
using System.Linq;
using Mobile.ViewModels.Chart.Panels.Indicators;

namespace Mobile.ViewModels.Chart.Services;

public interface IIndicatorPanelYTransformationCalculationService
{
    IYTransformation Calculate(IIndicatorPanelViewModel panelViewModel);
}
