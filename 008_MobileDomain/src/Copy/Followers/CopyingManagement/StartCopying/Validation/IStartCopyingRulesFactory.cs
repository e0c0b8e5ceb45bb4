/*
 * Builds the array of rules checked before starting to copy a strategy provider.
 */
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.Validation.Rules;
using Mobile.Domain.Copy.PlantStatuses;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.ValueSources;

namespace Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.Validation
{
    public interface IStartCopyingRulesFactory
    {
        /// <summary>
        /// Takes the provider, the account selection and a nullable plant status source for the
        /// selected account. It mirrors IRestartCopyingRulesFactory, which takes a follower instead
        /// of a provider.
        /// </summary>
        IStartCopyRule[] CreateRules(
            IStrategyProvider strategyProvider,
            ISelectedAccountProvider selectedAccountProvider,
            IValueSource<PlantStatus?> selectedAccountPlantStatusValueSource);
    }
}
