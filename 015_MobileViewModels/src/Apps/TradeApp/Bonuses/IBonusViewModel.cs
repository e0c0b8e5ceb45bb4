using System;
using System.ComponentModel;
using Mobile.ViewModels.ValueSources.Threading;

namespace Mobile.ViewModels.Apps.TradeApp.Bonuses
{
    /// <summary>
    /// One bonus transaction in the bonuses list; the list is sorted by Date.
    /// </summary>
    public interface IBonusViewModel : INotifyPropertyChanged, IDisposable
    {
        IThreadSafeValueSourceViewModel<DateTime?> Date { get; }
    }
}
