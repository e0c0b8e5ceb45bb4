/*
 * Disposable web-view page that does not depend on the connection, with an optional initial URL.
 */
using System;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Controls.WebView;

namespace Mobile.ViewModels.Browser.Internal;

public interface IBrowserViewModel : IWebViewContainer, IConnectionIndependentPageViewModel, IDisposable
{
    string? InitialUrl { get; }
}
