/*
 * Disposable collection of account selector items for copying, with an event that signals when the
 * items change.
 */
using System;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector;
using Mobile.Domain.Repositories.Collections;

namespace Mobile.Domain.Copy.Followers.Account
{
    public interface ICopyAccountSelectorItemsRepository : IDisposable
    {
        IRepositoryItemsCollection<IAccountSelectorItem> Items { get; }

        event Action ItemsChanged;
    }
}
