/*
 * Disposable provider of the main panel's visible min-max range. Calculate may return null.
 */
using Core.Container;
using Core.Tools.Threading.Asserts;
using Mobile.AlgoModel.DataManager;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Context.ViewPort;
using Mobile.ViewModels.Chart.FullScreenChart;
using Mobile.ViewModels.Chart.Symbol;
using System;

namespace Mobile.ViewModels.Chart.Services;

public interface IMainPanelVisibleMinMaxProvider : IDisposable
{
    MinMax? Calculate();
}
