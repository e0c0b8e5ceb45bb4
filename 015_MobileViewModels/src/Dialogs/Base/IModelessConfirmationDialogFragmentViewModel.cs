/*
 * Confirmation dialog contract that adds a command for touches outside the dialog and an analytic
 * screen id.
 */
using System.Threading.Tasks;
using Core.Binding.Core;

namespace Mobile.ViewModels.Dialogs.Base
{
    public interface IModelessConfirmationDialogFragmentViewModel : IConfirmationDialogFragmentViewModelBase
    {
        IMobileCommand TouchedOutsideCommand { get; }
        string AnalyticScreenId { get; }
    }
}
