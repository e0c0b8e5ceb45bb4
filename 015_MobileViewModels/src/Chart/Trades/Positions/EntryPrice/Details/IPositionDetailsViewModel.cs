using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.Trades.Positions.EntryPrice.Details;

public interface IPositionDetailsViewModel : IViewModel, INotifyPropertyChanged, IDisposable
{
    bool IsExpanded { get; }
}
