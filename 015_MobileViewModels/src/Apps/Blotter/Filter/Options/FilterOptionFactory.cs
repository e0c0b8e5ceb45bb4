/*
 * Makes check-box options over an editable filter. Each option gets a title plus a getter and a
 * setter that call straight into the filter, so an option keeps no value of its own and reads the
 * filter each time.
 */
using Core.Container;
using Mobile.Domain.Blotter.Events;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Symbols.Aliases;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Services;

namespace Mobile.ViewModels.Apps.Blotter.Filter.Options;

[Export(typeof(IFilterOptionFactory))]
public class FilterOptionFactory : IFilterOptionFactory
{
    private readonly ICIdTraderAccountDisplayTextProvider _accountDisplayTextProvider;
    private readonly IMobileRelayCommandFactory _mobileRelayCommandFactory;

    public FilterOptionFactory(ICIdTraderAccountDisplayTextProvider accountDisplayTextProvider,
        IMobileRelayCommandFactory mobileRelayCommandFactory)
    {
        _accountDisplayTextProvider = accountDisplayTextProvider;
        _mobileRelayCommandFactory = mobileRelayCommandFactory;
    }

    /// <summary>
    /// Checked while the account is among the filter's enabled accounts.
    /// </summary>
    public IFilterOption CreateAccountOption(IMutableFilter filter, ICIdTraderAccount account)
    {
        // The lambdas capture the account, so each option is tied to one login, broker name and
        // environment. Two accounts that share a login but differ in broker or environment get
        // separate entries.
        return new FilterOption(_accountDisplayTextProvider.GetTitleText(account), filter,
            () => filter.GetAccountEnability(account.TraderLogin, account.BrokerName, account.Environment),
            value => filter.SetAccountEnability(account.TraderLogin, account.BrokerName, account.Environment, value),
            _mobileRelayCommandFactory);
    }

    /// <summary>
    /// Checked while the symbol's alias of the item type's provider is in the filter.
    /// </summary>
    public IFilterOption CreateSymbolAliasOption(IMutableFilter filter, SymbolAlias symbolAlias, BlotterItemType itemType)
    {
        // The same alias under two item types gives two options that set separate values.
        return new FilterOption(symbolAlias.Name, filter,
            () => filter.GetSymbolAliasValue(itemType, symbolAlias),
            value => filter.SetSymbolAliasValue(itemType, symbolAlias, value),
            _mobileRelayCommandFactory);
    }
}
