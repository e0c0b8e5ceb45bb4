/*
 * Exposes the trader account currently chosen in the selector and signals when that choice
 * changes.
 */
using System;
using Mobile.Domain.CId.Account;

namespace Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector
{
    public interface ISelectedAccountProvider
    {
        ICIdTraderAccount SelectedAccount { get; }

        event Action SelectedAccountChanged;
    }
}
