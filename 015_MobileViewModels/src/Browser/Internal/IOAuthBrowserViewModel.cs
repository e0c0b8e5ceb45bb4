/*
 * OAuth browser page that adds an error-screen command and a view interaction for refreshing the
 * URL.
 */
using Core.Binding.Core;
using Core.Binding.Interaction;
using Mobile.ViewModels.Controls.WebView;

namespace Mobile.ViewModels.Browser.Internal;

public interface IOAuthBrowserViewModel : IBrowserViewModel
{
    IMobileCommand ShowErrorScreenCommand { get; }
    IViewInteraction RefreshUrlInteraction { get; }
}
