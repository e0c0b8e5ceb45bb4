/*
 * A single call that shows the dialog for an app version mismatch.
 */
namespace Mobile.Domain.Services
{
    public interface IShowDialogOnAppVersionMismatchService
    {
        void ShowDialog();
    }
}
