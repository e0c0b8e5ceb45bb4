/*
 * Shows a relogin dialog, logs out if needed, and returns the dialog result; the call is
 * cancellable.
 */
using System.Threading.Tasks;
using Core.Tools.Cancellation;

namespace Mobile.ViewModels.Services.Dialogs
{
    public interface IAskUserForReloginService
    {
        Task<ReloginDialogResult> ShowDialogAndLogOutIfNeededAsync(IPublicCancellationToken cancellationToken);
    }
}
