/*
 * Declares a comparer for expandable parent account view models, restating Compare alongside the
 * IItemsComparer base it extends.
 */
using System;
using Core.Container;
using Mobile.Domain.Repositories.Collections.Sorting;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.Grouping
{
    public interface IBrokerViewModelItemsComparer : IItemsComparer<IExpandableParentAccountViewModel>
    {
        int Compare(IExpandableParentAccountViewModel left, IExpandableParentAccountViewModel right);
    }
}
