/*
 * A value source giving one bool for each dependency it is asked about.
 */
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Accounts
{
    public interface ICurrentAccountFundsManagementEnabledValueSource : IValueSourcePerDependency<bool>
    {
    }
}
