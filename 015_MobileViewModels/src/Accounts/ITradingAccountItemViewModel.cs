/*
 * An entry in the grouped account list: it has a sharing status, tracks whether it starts its
 * group, and signals sharing status changes.
 */
using System;
using Mobile.Domain.Account;
using System.ComponentModel;

namespace Mobile.ViewModels.Accounts
{
    public interface ITradingAccountItemViewModel : ITradingAccountGroupedViewModel, INotifyPropertyChanged
    {
        AccountSharingStatus AccountSharingStatus { get; }
        bool IsFirstInGroup { get; set; }
        event Action SharingStatusChanged;
    }
}
