using Core.Container;
using System;

namespace Mobile.ViewModels.Chart.Symbol;

public interface IChartSymbolProvider : IDisposable
{
    IChartSymbolWrapper SymbolWrapper { get; }
}
