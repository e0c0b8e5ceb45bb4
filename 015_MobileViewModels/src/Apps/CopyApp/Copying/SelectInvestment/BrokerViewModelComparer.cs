/*
 * Orders broker rows for the investment selection dialog. The broker that matches the current
 * broker configuration's ImmutableSimplifiedName comes first, and the rest follow by ordinal
 * comparison of BrokerName. Both overloads apply the same rules: one to selection rows and one to
 * general broker view models.
 */
using System;
using Core.BrokerConfiguration;
using Core.Container;
using Mobile.ViewModels.Apps.CopyApp.Copying.Grouping;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.SelectInvestment;

[Export(InstanceKind.Factory, typeof(IBrokerViewModelComparer))]
public sealed class BrokerViewModelComparer : IBrokerViewModelComparer
{
    /// <summary>
    /// Sort logic is the same as in <see cref="Compare(IBrokerViewModel,IBrokerViewModel,IBrokerConfiguration)"/>
    /// </summary>
    public int Compare(ISelectInvestmentBrokerViewModel left, ISelectInvestmentBrokerViewModel right, IBrokerConfiguration brokerConfiguration)
    {
        // Left is checked before right, so a left item that matches ImmutableSimplifiedName
        // returns -1 without right being looked at.
        if (left.BrokerName == brokerConfiguration.ImmutableSimplifiedName)
        {
            return -1;
        }

        if (right.BrokerName == brokerConfiguration.ImmutableSimplifiedName)
        {
            return 1;
        }

        // Ordinal comparison uses character codes, so "Zeta" sorts before "alpha" because 'Z' is
        // 90 and 'a' is 97.
        return string.Compare(left.BrokerName, right.BrokerName, StringComparison.Ordinal);
    }

    /// <summary>
    /// Sort logic is the same as in <see cref="Compare(ISelectInvestmentBrokerViewModel,ISelectInvestmentBrokerViewModel,IBrokerConfiguration)"/>
    /// </summary>
    public int Compare(IBrokerViewModel left, IBrokerViewModel right, IBrokerConfiguration brokerConfiguration)
    {
        if (left.BrokerName == brokerConfiguration.ImmutableSimplifiedName)
        {
            return -1;
        }

        if (right.BrokerName == brokerConfiguration.ImmutableSimplifiedName)
        {
            return 1;
        }

        return string.Compare(left.BrokerName, right.BrokerName, StringComparison.Ordinal);
    }
}
