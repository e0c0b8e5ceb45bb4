/*
 * Memberless apart from Dispose; the indicator instance creates it on the main thread and disposes
 * it there.
 */
using Core.Tools.Threading.Asserts;
using Mobile.AlgoModel.DataManager;
using Mobile.Domain.DataSeries;
using Core.Tools.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mobile.ViewModels.Chart.Panels.Indicators.DataSeries
{
    public interface IIndicatorDataSeriesSynchronizationService : IDisposable
    {
    }
}
