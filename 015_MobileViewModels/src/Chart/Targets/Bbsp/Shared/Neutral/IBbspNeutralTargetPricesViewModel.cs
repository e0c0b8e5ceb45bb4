/*
 * Declares the prices shown for a neutral Bbsp target as ready-formatted strings: three resistance
 * and three support levels, on a disposable view model that raises property changes.
 */
using Core.Container;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Context;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trading.Signals.Bbsp;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Targets.Common.Context;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.Targets.Bbsp.Shared.Neutral;

public interface IBbspNeutralTargetPricesViewModel : IViewModel, INotifyPropertyChanged, IDisposable
{
    string ResistPrice { get; }
    string Resist2Price { get; }
    string Resist3Price { get; }
    string SupportPrice { get; }
    string Support2Price { get; }
    string Support3Price { get; }
}
