/*
 * Shows a something-went-wrong dialog asynchronously. The nested enum chooses what happens after
 * the error.
 */
using System.Threading.Tasks;

namespace Mobile.ViewModels.CId.WebView;

public interface IOAuthErrorDialogService
{
    Task ShowSomethingWrong(AfterError afterError);

    public enum AfterError
    {
        CloseApp,
        RetryAndCloseApp,
        OkLoginAgain
    }
}
