/*
 * Creates a value source for whether a strategy provider is already copied, bound to the provider
 * and to the account selection.
 */
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector;
using Mobile.Domain.Copy.StrategyProviders;

namespace Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying
{
    public interface IStrategyAlreadyCopiedValueSourceFactory
    {
        IStrategyAlreadyCopiedValueSource Create(IStrategyProvider strategyProvider, ISelectedAccountProvider selectedAccountProvider);
    }
}
