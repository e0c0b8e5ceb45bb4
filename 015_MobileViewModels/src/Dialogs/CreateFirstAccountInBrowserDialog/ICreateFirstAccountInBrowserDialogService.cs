using System.Threading.Tasks;

namespace Mobile.ViewModels.Dialogs.CreateFirstAccountInBrowserDialog
{
    public interface ICreateFirstAccountInBrowserDialogService
    {
        /// <summary>
        /// Shows the dialog that offers to open the first account in a browser; completes with how it ended.
        /// </summary>
        Task<CreateFirstAccountInBrowserDialogResult> ShowAsync();
    }
}
