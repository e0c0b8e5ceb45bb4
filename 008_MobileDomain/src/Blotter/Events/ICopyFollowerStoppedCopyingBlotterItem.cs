/*
 * Blotter entry for a follower stopping copying; unlike the other follower entries, it carries no
 * single amount, investment currency or digit count, only total live funds, ROI list and all-time
 * rate.
 */
using System.Collections.Generic;
using Mobile.Domain.Account;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Copy.Roi;

namespace Mobile.Domain.Blotter.Events
{
    public interface ICopyFollowerStoppedCopyingBlotterItem : IBlotterItem
    {
        ICIdTraderAccount TraderAccount { get; }
        string StrategyProviderName { get; }
        IReadOnlyList<Roi> Rois { get; }
        string FollowerNickname { get; }
        decimal TotalLiveInvestedFunds { get; }
        long StrategyProviderId { get; }
        decimal AllTimeTwroiRate { get; }
        EnvironmentType FollowerEnvironmentType { get; }
    }
}
