using Mobile.ViewModels.Dialogs.Base;

namespace Mobile.ViewModels.Dialogs.ForgotPasswordDialog;

/// <summary>
/// Asks for the e-mail address that a password reset link is sent to. SubmitCommand sends the
/// request, CancelCommand closes the dialog.
/// </summary>
public interface IForgotPasswordDialogViewModel : ISimpleDialogViewModel
{
    string Description { get; }

    string? Email { get; set; }

    /// <summary>
    /// True once the e-mail field should take the focus and show the keyboard.
    /// </summary>
    bool InputTextFocused { get; }
}
