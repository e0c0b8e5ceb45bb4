/*
 * Decides whether a follower may restart copying when collateral matters. A restart is allowed if
 * the collateral is not over, if the strategy charges no management, performance or commission
 * fee, or if copying on a demo account is allowed. Missing strategy details block the restart in
 * every case.
 */
using Core.Container;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.Followers.CopyingManagement.RestartCopying;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector;
using Mobile.Domain.Copy.StrategyProviders;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.RestartCopying
{
    [Export(InstanceKind.Singleton, typeof(IRestartCopyingAllowedByCollateralFlagCalculator))]
    public class RestartCopyingAllowedByCollateralFlagCalculator : IRestartCopyingAllowedByCollateralFlagCalculator
    {
        private readonly IParentAccountsRepository _parentAccountsRepository;

        public RestartCopyingAllowedByCollateralFlagCalculator(IParentAccountsRepository parentAccountsRepository)
        {
            _parentAccountsRepository = parentAccountsRepository;
        }

        public bool CanRestartCopy(IFollower follower)
        {
            if (follower.StrategyProvider.Details == null)
            {
                return false;
            }

            var hasFees = StrategyProviderHasFees(follower.StrategyProvider.Details);
            var isActionAllowed = IsDemoCopyingAllowed(follower);
            // For example, collateral over, a 2% management fee and a live parent account give
            // false. Setting every fee to 0 gives true.
            return !follower.IsCollateralOver || isActionAllowed || !hasFees;
        }
        
        private static bool StrategyProviderHasFees(IStrategyProviderDetails strategyProviderDetails)
        {
            return strategyProviderDetails.ManagementFeePercent > 0
                || strategyProviderDetails.PerformanceFeePercent > 0
                || strategyProviderDetails.CommissionRate > 0;
        }
        
        private bool IsDemoCopyingAllowed(IFollower follower)
        {
            var details = follower.StrategyProvider.Details;
            // A live-only strategy blocks demo copying before any parent account lookup.
            if (details is {LiveOnly: true})
            {
                return false;
            }
            
            var parentAccount = _parentAccountsRepository.FindParentAccount(follower);
            // Demo copying is allowed only when a parent account is found and it is not live. A
            // missing parent account yields false.
            return parentAccount is { IsLive: false };
        }
    }
}
