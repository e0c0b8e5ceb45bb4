/*
 * Creates filter check-box options over an editable filter, either for a trading account or for a
 * symbol alias under one blotter item type.
 */
using Mobile.Domain.Blotter.Events;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Symbols.Aliases;

namespace Mobile.ViewModels.Apps.Blotter.Filter.Options;

public interface IFilterOptionFactory
{
    IFilterOption CreateAccountOption(IMutableFilter filter, ICIdTraderAccount account);
    IFilterOption CreateSymbolAliasOption(IMutableFilter filter, SymbolAlias symbolAlias, BlotterItemType itemType);
}
