/*
 * Navigatable page hosting an embedded web app of a given kind, without the action bar.
 */
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Controls.ActionBar;
using Mobile.ViewModels.Services.WebViews;

namespace Mobile.ViewModels.Apps.CommonPages.EmbeddedWebView
{
    public interface IEmbeddedWebViewViewModel : INavigatableViewModel, IHidesActionBar
    {
        WebAppKind WebAppKind { get; }
    }
}
