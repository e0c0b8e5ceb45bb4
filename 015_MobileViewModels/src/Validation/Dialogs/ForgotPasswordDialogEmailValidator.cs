/*
 * Email check for the forgot-password dialog. It returns whatever the injected email validator
 * reports for the text, so the null-or-message convention is that validator's own.
 */
using Core.Container;

namespace Mobile.ViewModels.Validation.Dialogs
{
    [Export]
    public class ForgotPasswordDialogEmailValidator : IDialogTextValidator
    {
        private readonly IEmailValidator _emailValidator;

        public ForgotPasswordDialogEmailValidator(IEmailValidator emailValidator)
        {
            _emailValidator = emailValidator;
        }

        public string GetErrorMessage(string value)
        {
            return _emailValidator.TryToGetErrorMessage(value);
        }
    }
}
