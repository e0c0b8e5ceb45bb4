/*
 * PostponeDialogs returns a disposable handle, and PostponeFinished returns a task that callers
 * can await.
 */
namespace Mobile.ViewModels.Dialogs
{
    public interface IDialogPostponeService
    {
        IDisposable PostponeDialogs();

        Task PostponeFinished();
    }
}
