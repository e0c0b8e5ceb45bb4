/*
 * Extends the position details contract and declares IsExpanded again, which hides the inherited
 * member of the same name.
 */
using Core.Container;
using Mobile.Domain.Trading.Positions;
using Mobile.ViewModels.Chart.Services;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.Trades.Positions.EntryPrice.Details
{
    public interface IPositionPrototypeDetailsViewModel : IPositionDetailsViewModel, IViewModel, INotifyPropertyChanged, IDisposable
    {
        bool IsExpanded { get; }
    }
}
