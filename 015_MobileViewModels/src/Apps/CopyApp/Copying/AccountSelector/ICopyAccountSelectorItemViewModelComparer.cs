/*
 * Compares two account selector items, taking broker configuration and trading account info as
 * extra inputs, and returns an int ordering result.
 */
using Core.BrokerConfiguration;
using Mobile.Domain.Account;
using Mobile.ViewModels.Apps.CopyApp.Copying.AccountSelector.Items;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.AccountSelector;

public interface ICopyAccountSelectorItemViewModelComparer
{
    int Compare(ICopyAccountSelectorItemViewModel left, ICopyAccountSelectorItemViewModel right, IBrokerConfiguration brokerConfiguration, ITradingAccountInfo tradingAccountInfo);
}
