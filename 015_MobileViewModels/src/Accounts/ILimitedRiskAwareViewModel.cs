/*
 * A marker contract; it adds no members beyond the view model bases.
 */
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Accounts
{
    public interface ILimitedRiskAwareViewModel : IViewModel, INotifyPropertyChanged, IDisposable
    {
    }
}
