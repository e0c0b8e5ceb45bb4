using System;
using Mobile.Domain.Account;

namespace Mobile.ViewModels.Accounts
{
    public interface ITradingAccountItemViewModel : ITradingAccountGroupedViewModel
    {
        AccountSharingStatus AccountSharingStatus { get; }
        bool IsFirstInGroup { get; set; }
        event Action SharingStatusChanged;
    }
}
