/*
 * An account selector: a UI-thread collection of grouped account rows, plus the command that
 * selects an account.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Core.Binding.Core;
using Mobile.Domain.Account;
using Mobile.Domain.Repositories.Collections.Sorting;
using Mobile.ViewModels.Instrumentation.Collections;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Accounts.Selector;

public interface ILinkedAccountsSelectorViewModel : IViewModel, INotifyPropertyChanged, IDisposable
{
    UIThreadCollection<ITradingAccountGroupedViewModel> Accounts { get; }
    IMobileCommand SelectAccountCommand { get; }
}
