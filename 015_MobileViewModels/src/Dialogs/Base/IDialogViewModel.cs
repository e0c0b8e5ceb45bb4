using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Dialogs.Base
{
    /// <summary>
    /// A screen shown as a dialog over the previous one. Navigating further closes it first.
    /// </summary>
    public interface IDialogViewModel : INavigatableViewModel
    {
    }
}
