/*
 * Computes the main panel's Y transformation for a given height in pixels. The service is
 * disposable.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Symbol;
using System;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Panels;

namespace Mobile.ViewModels.Chart.Services;

public interface IMainPanelYTransformationCalculationService : IDisposable
{
    IYTransformation Calculate(IMainPanelViewModel mainPanelViewModel, double heightInPixels);
}
