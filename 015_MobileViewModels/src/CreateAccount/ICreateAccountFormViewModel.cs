/*
 * Shared account creation form with a create command, a currency list and a nullable selected
 * currency. It also holds the advanced settings view model and a summary text, and inherits
 * validation.
 */
using System.Collections.Generic;
using Core.Binding.Core;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.CreateAccount
{    
    public interface ICreateAccountFormViewModel : IViewModelWithValidation
    {
        IMobileCommand CreateAccountCommand { get; }

        IEnumerable<string> Currencies { get; }
        string? Currency { get; set; }

        IAdvancedAccountSettingsViewModel AdvancedAccountSettingsViewModel { get; }
        
        string Summary { get; }
    }
}
