using System;
using Mobile.Domain.Account;
using Mobile.Domain.CId.Account;
using Core.BrokerConfiguration;
using Mobile.ViewModels.Apps.CopyApp.Copying.AccountSelector.Items;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.AccountSelector;

/// <summary>
/// Order of the selector: the current trading account, then the accounts of the configuration's
/// broker, then live before demo, named before unnamed, by name, by login.
/// </summary>
[Export(InstanceKind.SingleInstance, typeof(ICopyAccountSelectorItemViewModelComparer))]
public sealed class CopyAccountSelectorItemViewModelComparer : ICopyAccountSelectorItemViewModelComparer
{
    public int Compare(ICopyAccountSelectorItemViewModel left, ICopyAccountSelectorItemViewModel right, IBrokerConfiguration brokerConfiguration, ITradingAccountInfo tradingAccountInfo)
    {
        ICIdTraderAccount l = left.Account, r = right.Account;
        var result = First(l, r, a => tradingAccountInfo != null && a.TraderLogin == tradingAccountInfo.Login && a.BrokerName == tradingAccountInfo.BrokerName);
        if (result == 0) result = First(l, r, a => brokerConfiguration != null && a.BrokerName == brokerConfiguration.ImmutableSimplifiedName);
        if (result == 0) result = First(l, r, a => a.IsLive);
        if (result == 0) result = First(l, r, a => !string.IsNullOrEmpty(a.AccountName));
        if (result == 0) result = string.Compare(l.AccountName, r.AccountName, StringComparison.Ordinal);
        return result != 0 ? result : l.TraderLogin.CompareTo(r.TraderLogin);
    }

    /// <summary>
    /// -1 when only the left account has the mark, 1 when only the right one has it.
    /// </summary>
    private static int First(ICIdTraderAccount left, ICIdTraderAccount right, Func<ICIdTraderAccount, bool> mark) =>
        mark(right).CompareTo(mark(left));
}
