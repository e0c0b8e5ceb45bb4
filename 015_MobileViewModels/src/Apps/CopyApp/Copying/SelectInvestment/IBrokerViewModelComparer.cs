/*
 * Orders broker view models of two kinds, select-investment and grouping, and each comparison
 * depends on the broker configuration passed in.
 */
using Core.BrokerConfiguration;
using Mobile.ViewModels.Apps.CopyApp.Copying.Grouping;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.SelectInvestment;

public interface IBrokerViewModelComparer
{
    int Compare(
        ISelectInvestmentBrokerViewModel left,
        ISelectInvestmentBrokerViewModel right,
        IBrokerConfiguration brokerConfiguration);

    int Compare(
        IBrokerViewModel left,
        IBrokerViewModel right,
        IBrokerConfiguration brokerConfiguration);
}
