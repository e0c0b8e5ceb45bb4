/*
 * Declares the comparer for investment account view models, restating Compare over its
 * IItemsComparer base.
 */
using System;
using Core.Container;
using Mobile.Domain.Repositories.Collections.Sorting;
using Mobile.ViewModels.Apps.CopyApp.Copying.AccountSelector.Items;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.SelectInvestment;

public interface ISelectInvestmentAccountViewModelComparer : IItemsComparer<ISelectInvestmentAccountViewModel>
{
    int Compare(ISelectInvestmentAccountViewModel left, ISelectInvestmentAccountViewModel right);
}
