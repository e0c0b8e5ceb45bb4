using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Threading.Tasks;

namespace Mobile.ViewModels.Chart.IndicatorList.AddIndicator;

public interface IAddIndicatorViewModel : IDisposable
{
    string Title { get; }
    string AnalyticScreenId { get; }
}
