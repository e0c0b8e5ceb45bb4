/*
 * Builds the trading-accounts check-box group over an editable filter, so the group's boxes edit
 * that filter.
 */
using System.Linq;
using Core.Container;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.Blotter.Filter.Options;
using Mobile.ViewModels.Controls.CheckBoxTree;

namespace Mobile.ViewModels.Apps.Blotter.Filter;

public interface ITradingAccountsFilterGroupFactory
{
    ICheckBoxTreeGroupViewModel Create(IMutableFilter filter);
}
