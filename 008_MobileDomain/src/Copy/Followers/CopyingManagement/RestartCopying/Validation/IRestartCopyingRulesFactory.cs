/*
 * Builds the rules checked before restarting an existing follower, reusing the start-copy rule
 * type.
 */
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.Validation.Rules;
using Mobile.Domain.Copy.PlantStatuses;
using Mobile.Domain.ValueSources;

namespace Mobile.Domain.Copy.Followers.CopyingManagement.RestartCopying.Validation
{
    public interface IRestartCopyingRulesFactory
    {
        /// <summary>
        /// Takes the follower, the account selection and a nullable plant status source for the
        /// selected account, in parallel with the start-copy rules factory.
        /// </summary>
        IStartCopyRule[] CreateRules(
            IFollower follower,
            ISelectedAccountProvider selectedAccountProvider,
            IValueSource<PlantStatus?> selectedAccountPlantStatusValueSource);
    }
}
