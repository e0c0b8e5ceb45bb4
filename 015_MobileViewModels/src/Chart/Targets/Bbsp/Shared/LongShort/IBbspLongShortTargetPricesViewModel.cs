/*
 * Declares the prices shown for a long or short Bbsp target as ready-formatted strings, entry,
 * target and pivot, on a disposable property-notifying view model.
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

namespace Mobile.ViewModels.Chart.Targets.Bbsp.Shared.LongShort;

public interface IBbspLongShortTargetPricesViewModel : IViewModel, INotifyPropertyChanged, IDisposable
{
    string EntryPrice { get; }
    string TargetPrice { get; }
    string PivotPrice { get; }
}
