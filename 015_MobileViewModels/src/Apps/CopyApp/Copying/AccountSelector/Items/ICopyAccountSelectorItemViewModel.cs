/*
 * One account in the copy account selector: a title and the trader account, with change
 * notification.
 */
using System;
using System.ComponentModel;
using Mobile.Domain.CId.Account;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.AccountSelector.Items;

public interface ICopyAccountSelectorItemViewModel : INotifyPropertyChanged, IDisposable
{
    string Title { get; }

    ICIdTraderAccount Account { get; }
}
