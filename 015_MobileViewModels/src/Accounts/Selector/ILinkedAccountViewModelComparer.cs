/*
 * A marker comparer that sorts linked account rows; it adds no members.
 */
using System;
using Mobile.Domain.Repositories.Collections.Sorting;

namespace Mobile.ViewModels.Accounts.Selector
{
    public interface ILinkedAccountViewModelComparer : IItemsComparer<ILinkedAccountViewModel>
    {
    }
}
