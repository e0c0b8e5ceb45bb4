/*
 * Base contract for confirmation dialogs: content text, OK and Cancel labels and their visibility
 * flags, on top of the simple dialog contract.
 */
namespace Mobile.ViewModels.Dialogs.Base
{
    public interface IConfirmationDialogFragmentViewModelBase : ISimpleDialogViewModel
    {
        string Content { get; }
        string OkButtonText { get; }
        string CancelButtonText { get; }
        bool IsOkButtonVisible { get; }
        bool IsCancelButtonVisible { get; }
    }
}
