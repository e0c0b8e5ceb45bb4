/*
 * Writes text to the device clipboard by sending the MAUI clipboard call through the UI thread
 * dispatcher; CopyToClipboard returns without awaiting the clipboard task.
 */
using Core.Container;
using Core.Tools.Threading.Dispatcher;
using Mobile.ViewModels.Services;
using Microsoft.Maui.ApplicationModel.DataTransfer;

namespace Mobile.Infrastructure.Services
{
    [Export(typeof(ICopyTextToClipboardService))]
    public sealed class CopyTextToClipboardService : ICopyTextToClipboardService
    {
        private readonly IUIThreadDispatcher _uiThreadDispatcher;

        public CopyTextToClipboardService(IUIThreadDispatcher uiThreadDispatcher)
        {
            _uiThreadDispatcher = uiThreadDispatcher;
        }

        public void CopyToClipboard(string text)
        {
            this._uiThreadDispatcher.TryExecuteSyncOrSchedule(() => Clipboard.SetTextAsync(text));
        }
    }
}
