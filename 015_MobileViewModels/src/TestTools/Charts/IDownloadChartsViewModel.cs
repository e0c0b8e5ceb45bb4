/*
 * Contract of a chart download screen: a UI-thread collection of chart entries plus an analytics
 * screen id, released by Dispose.
 */
using System;
using System.Collections.Generic;
using Core.Container;
using Mobile.AlgoModel.Chart;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.ViewModels.TestTools.Charts
{
    public interface IDownloadChartsViewModel : IDisposable
    {
        IUIThreadCollection<IDownloadChartItemViewModel> Charts { get; }
        string AnalyticScreenId { get; }
    }
}
