/*
 * Holds the two rules that validate the fields of the sign-up form.
 */
using Core.Container;
using Core.Tools.Extensions;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.CId;

/// <summary>
/// Sign-up needs a valid email and a password.
/// </summary>
[Export(InstanceKind.PerDependency, typeof(ICIdCreateAccountViewModelValidator))]
public class CIdCreateAccountViewModelValidator : MobileValidatorBase<CIdCreateAccountViewModel>, ICIdCreateAccountViewModelValidator
{
    public CIdCreateAccountViewModelValidator(IEmailValidator emailValidator)
    {
        // Each rule pairs the property it marks with a function that returns that property's error
        // text. The email text comes from the injected email validator.
        AddRule(model => model.EmailOrCTraderId, model => emailValidator.TryToGetErrorMessage(model.EmailOrCTraderId));
        // A null or empty password gives the required message; any other value gives null.
        AddRule(model => model.Password, model => model.Password.IsNullOrEmpty() ? MobileStrings.PasswordRequiredValidation : null);
    }
}
