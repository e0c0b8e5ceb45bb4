/*
 * A single shared instance holds two rules, one for EmailOrCtid and one for Password. Each rule
 * returns a localized message when its field is null or empty, and null when the field passes.
 */
using Core.Tools.Extensions;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.CId;

/// <summary>
/// Sign-in needs an email or id and a password.
/// </summary>
public class CIdLoginViewModelValidator : MobileValidatorBase<CIdLoginViewModel>
{
    public static readonly CIdLoginViewModelValidator Instance = new();

    private CIdLoginViewModelValidator()
    {
        AddRule(model => model.EmailOrCtid, model => model.EmailOrCtid.IsNullOrEmpty() ? MobileStrings.CTID_EnterYourEmailOrCTID : null);
        AddRule(model => model.Password, model => model.Password.IsNullOrEmpty() ? MobileStrings.PasswordRequiredValidation : null);
    }
}
