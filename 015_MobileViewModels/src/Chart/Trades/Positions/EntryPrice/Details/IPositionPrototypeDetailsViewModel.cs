using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.Trades.Positions.EntryPrice.Details
{
    public interface IPositionPrototypeDetailsViewModel : IViewModel, INotifyPropertyChanged, IDisposable
    {
        bool IsExpanded { get; }
    }
}
