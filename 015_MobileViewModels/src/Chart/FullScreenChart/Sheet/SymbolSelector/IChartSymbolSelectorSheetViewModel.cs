/*
 * Declares the chart's symbol selector sheet: its rows, each an IChartSymbolSelectorItemViewModel,
 * in a UI-thread collection, and FindSymbolCommand. It also supports change notification and
 * disposal.
 */
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Collections;
using Core.Tools.Extensions;
using Mobile.Domain.Async;
using Mobile.Domain.Context;
using Mobile.Domain.Extensions;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Promises;
using Mobile.Domain.Symbols.RecentSymbols;
using Mobile.ViewModels.Apps.TradeApp.FindSymbol;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Core.Binding.Core;
using Mobile.ViewModels.Instrumentation.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.SymbolSelector
{
    public interface IChartSymbolSelectorSheetViewModel : IViewModel, INotifyPropertyChanged, IDisposable
    {
        IUIThreadCollection<IChartSymbolSelectorItemViewModel> Symbols { get; }
        IMobileCommand FindSymbolCommand { get; }
    }
}
