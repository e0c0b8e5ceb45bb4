/*
 * Builds the trading-accounts checkbox group for the blotter filter screen. It creates one account
 * option per entry in the mutable filter's FilterAccounts, each bound to that same filter, and
 * places them under the localized trading-accounts caption.
 */
using System.Linq;
using Core.Container;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.Blotter.Filter.Options;
using Mobile.ViewModels.Controls.CheckBoxTree;

namespace Mobile.ViewModels.Apps.Blotter.Filter;

[Export(typeof(ITradingAccountsFilterGroupFactory))]
public class TradingAccountsFilterGroupFactory : ITradingAccountsFilterGroupFactory
{
    private readonly IFilterGroupViewModelFactory _filterGroupViewModelFactory;
    private readonly IFilterOptionFactory _filterOptionFactory;

    public TradingAccountsFilterGroupFactory(
        IFilterOptionFactory filterOptionFactory, IFilterGroupViewModelFactory filterGroupViewModelFactory)
    {
        _filterOptionFactory = filterOptionFactory;
        _filterGroupViewModelFactory = filterGroupViewModelFactory;
    }

    public ICheckBoxTreeGroupViewModel Create(IMutableFilter filter)
    {
        // Options follow the order of FilterAccounts; an empty FilterAccounts yields a group with
        // no items.
        IFilterOption[] items = filter.FilterAccounts
            .Select(account => _filterOptionFactory.CreateAccountOption(filter, account)).ToArray();

        return _filterGroupViewModelFactory.Create(MobileStrings.TradingAccounts, items);
    }
}
