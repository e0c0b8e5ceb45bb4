/*
 * Returns the error message for the value of a dialog's text input.
 */
namespace Mobile.ViewModels.Validation.Dialogs
{
    public interface IDialogTextValidator
    {
        string GetErrorMessage(string value);
    }
}
