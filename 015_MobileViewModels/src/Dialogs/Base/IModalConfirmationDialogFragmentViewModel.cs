using System.Threading.Tasks;

namespace Mobile.ViewModels.Dialogs.Base
{
    public interface IModalConfirmationDialogFragmentViewModel
    {
        string AnalyticScreenId { get; }
    }
}
