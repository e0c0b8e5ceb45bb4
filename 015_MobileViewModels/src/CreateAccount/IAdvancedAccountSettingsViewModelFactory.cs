/*
 * Builds the advanced settings view model from the account settings, a value source of allowed
 * leverages, a default-leverage provider and the properties storage.
 */
using Mobile.Domain.Account;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.CreateAccount
{
    public interface IAdvancedAccountSettingsViewModelFactory
    {
        IAdvancedAccountSettingsViewModel Create(ICreateAccountSettings settings, IValueSource<int[]> leveragesValueSource, ICreateAccountDefaultLeverageProvider createAccountDefaultLeverageProvider, ICreateAccountPropertiesStorage propertiesStorage);
    }
}
