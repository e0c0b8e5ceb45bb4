/*
 * Validates the reset-password view model's Email through one shared instance, returning the
 * "enter a valid email" message or null.
 */
using System.Text.RegularExpressions;
using Core.Tools.Extensions;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.CId.Lcg;

public class LcgResetPasswordViewModelValidator : MobileValidatorBase<LcgResetPasswordViewModel>
{
    public static readonly LcgResetPasswordViewModelValidator Instance = new ();
    private static readonly Regex _emailRegex = new Regex(@"^[a-z0-9,!#\$%&'\*\+/=\?\^_`\{\|}~-]+(\.[a-z0-9,!#\$%&'\*\+/=\?\^_`\{\|}~-]+)*@[a-z0-9-]+(\.[a-z0-9-]+)*\.([a-z]{2,})$", RegexOptions.IgnoreCase);

    private LcgResetPasswordViewModelValidator()
    {
        AddRule(model => model.Email, ValidateEmail);
    }

    private static string? ValidateEmail(LcgResetPasswordViewModel viewmodel)
    {
        // A failed request makes the email invalid even when its text matches the pattern.
        if (viewmodel.IsRequestFailedWithError || viewmodel.Email.IsNullOrEmpty() || !_emailRegex.IsMatch(viewmodel.Email))
        {
            return MobileStrings.PleaseEnterValidEmail;
        }

        return null;
    }
}
