/*
 * Declares the shared header of a Bbsp target view: two display strings, the chart type and the
 * symbol title, on a disposable view model that raises property changes.
 */
using Core.Container;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Context;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trading.Signals;
using Mobile.Domain.Trading.Signals.Bbsp;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Targets.Common.Context;
using System.Runtime.CompilerServices;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.Targets.Bbsp.Shared;

public interface IBbspTargetHeaderViewModel : IViewModel, INotifyPropertyChanged, IDisposable
{
    string ChartType { get; }
    string SymbolTitle { get; }
}
