/*
 * Confirmation dialog contract that adds only an analytic screen id to the shared base.
 */
using System.Threading.Tasks;

namespace Mobile.ViewModels.Dialogs.Base
{
    public interface IModalConfirmationDialogFragmentViewModel : IConfirmationDialogFragmentViewModelBase
    {
        string AnalyticScreenId { get; }
    }
}
