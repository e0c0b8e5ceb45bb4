/*
 * A group header view model in the account list, whose only extra member is its title.
 */
using System;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Accounts
{
    public interface IAccountSharingStatusGroupViewModel : ITradingAccountGroupedViewModel, IViewModel, INotifyPropertyChanged, IDisposable
    {
        string Title { get; }
    }
}
