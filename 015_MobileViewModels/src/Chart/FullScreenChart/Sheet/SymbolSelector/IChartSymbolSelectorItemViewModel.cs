/*
 * Declares a row of the chart's symbol selector: its symbol name, whether it is the selected one,
 * and the command a click runs, with change notification and disposal.
 */
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Context;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Promises;
using Mobile.Domain.Symbols.RecentSymbols;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Core.Binding.Core;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.SymbolSelector
{
    public interface IChartSymbolSelectorItemViewModel : IViewModel, INotifyPropertyChanged, IDisposable
    {
        string SymbolName { get; }
        bool IsSelected { get; }
        IMobileCommand ClickCommand { get; }
    }
}
