/*
 * Hosts an Android WebView for sign-in with JavaScript and DOM storage on and the app cache off,
 * and turns its client's events into view state and view-model actions. Visited pages update
 * CurrentWebViewUrl, which flows to the view model one way to source. A finished page hides the
 * progress overlay. Client errors run ShowErrorScreenCommand, and HTTP errors on the current page
 * open a dialog that either reloads or kills the app. Handlers added in OnLayoutCreated are
 * removed in OnLayoutDestroy, and the view model can request a reload of the client's root URL
 * through RefreshUrlInteraction.
 */
using System;
using System.Linq.Expressions;
using Android.Views;
using Android.Webkit;
using Core.Binding.BindingContext;
using Core.Binding.Bindings;
using Core.Binding.Core;
using Core.Binding.Interaction;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using static Core.Tools.InfrastructureServices;
using Core.Tools.Threading.Dispatcher;
using Mobile.Droid.Infrastructure.Views;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.Droid.miriNex.Views.WebView;
using Mobile.Infrastructure;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.CId.WebView;
using Mobile.ViewModels.Services.Dialogs;

namespace Mobile.Droid.miriNex.Views.CId.WebViewLogin;

using WebView = Android.Webkit.WebView;

public class OAuthWebViewSignInView : BaseFullScreenFragment<OAuthWebViewSignInViewModel>
{
    protected override int LayoutId => Resource.Layout.OAuthWebViewSignInView;

    /// <summary>
    /// Raised on every assignment to CurrentWebViewUrl, even when the new value equals the old one.
    /// </summary>
    public event EventHandler CurrentWebViewUrlChanged;

    /// <summary>
    /// Created once and reused across layout recreations, so its RootUrl and state outlive a single
    /// inflated view.
    /// </summary>
    private WebViewClientForCustomErrorHandling _commonWebViewClient;
    private string _currentWebViewUrl;

    /// <summary>
    /// Passed to both dispatcher calls in OnHttpErrorReceived and checked after the dialog returns.
    /// </summary>
    private readonly PrivateCancellationToken _cancellationToken = new();

    public override InflatePriority InflatePriority => InflatePriority.Maximum;

    private WebView? WebView => this.FindViewById<WebView>(Resource.Id.OAuthWebView);

    private ProgressCircle? ProgressCircle => FindViewById<ProgressCircle>(Resource.Id.OAuthWebViewSignInProgressCircle);

    private View ProgressCircleBackground => FindViewById<View>(Resource.Id.OAuthWebViewSignInProgressCircleBackground);

    public string CurrentWebViewUrl
    {
        get => _currentWebViewUrl;
        set
        {
            _currentWebViewUrl = value;
            CurrentWebViewUrlChanged.Raise();
        }
    }

    /// <summary>
    /// Filled by the binding from the view model's command; it stays null until CreateBindings has
    /// run.
    /// </summary>
    public IMobileCommand ShowErrorScreenCommand { get; set; }

    protected override void OnLayoutCreated()
    {
        base.OnLayoutCreated();
        // The ??= keeps the existing client when the layout is recreated. This is why the handlers
        // below must be detached in OnLayoutDestroy: otherwise each recreation would add another
        // copy, and every event would run the handler once per copy.
        _commonWebViewClient ??= new WebViewClientForCustomErrorHandling();
        WebView!.SetWebViewClient(_commonWebViewClient);
        WebView.Settings.JavaScriptEnabled = true;
        WebView.Settings.DomStorageEnabled = true;
        WebView.Settings.SetAppCacheEnabled(false);

        _commonWebViewClient.VisitedHistoryUpdated += OnPageChanged;
        _commonWebViewClient.HttpErrorReceived += OnHttpErrorReceived;
        _commonWebViewClient.ClientErrorReceived += OnClientErrorReceived;
        _commonWebViewClient.PageFinished += OnPageFinished;

        // The overlay stays up until the client reports PageFinished.
        ProgressCircle!.Visibility = ViewStates.Visible;
        ProgressCircleBackground.Visibility = ViewStates.Visible;
    }

    private void OnPageFinished()
    {
        ProgressCircle!.Visibility = ViewStates.Gone;
        ProgressCircleBackground!.Visibility = ViewStates.Gone;
    }

    /// <summary>
    /// The error details are ignored. The null-conditional call does nothing if the binding has not
    /// set the command yet.
    /// </summary>
    private void OnClientErrorReceived(ClientError error)
    {
        ShowErrorScreenCommand?.Execute();
    }

    protected override void OnLayoutResume()
    {
        base.OnLayoutResume();
        // AdjustResize shrinks the window for the keyboard while this screen is active, so form
        // fields inside the web page remain reachable. OnPause switches back to AdjustPan before
        // the base pause.
        Activity?.Window?.SetSoftInputMode(global::Android.Views.SoftInput.AdjustResize);
    }

    public override void OnPause()
    {
        Activity?.Window?.SetSoftInputMode(global::Android.Views.SoftInput.AdjustPan);
        base.OnPause();
    }

    private void OnPageChanged(string url)
    {
        CurrentWebViewUrl = url;
    }

    private void OnHttpErrorReceived(string url, int statusCode)
    {
        // The && binds tighter than ||, so the method returns when the status is 200, or when a
        // current URL is known and the error is for another URL. For example, with the current URL
        // "a", a 404 for "b" is ignored; with no current URL yet, any non-200 status opens the
        // dialog.
        if (CurrentWebViewUrl != null && url != CurrentWebViewUrl || statusCode == 200)
            return;

        // The dialog runs on the main-thread dispatcher. A null result from HandleCancellation or
        // a cancelled token ends the flow without touching the view.
        MainThreadDispatcher.ExecuteAsync(async () =>
                {
                    var result = await CommonInfrastructureServices.DialogService.ShowConfirmationAsync(string.Empty, MobileStrings.SomethingWentWrongPleaseTryAgainIfProblemStillPersistContactYourBroker, MobileStrings.Retry, MobileStrings.Close).HandleCancellation();
                    if (_cancellationToken.IsCanceled || result == null)
                        return;

                    // Only a successful result acts: Value true reloads the WebView, and false
                    // kills the application. Both actions are marshalled to the UI thread.
                    if (result.IsSuccess)
                    {
                        await UIThreadDispatcher.ExecuteAsync(() =>
                            {
                                if (result.Value)
                                    WebView?.Reload();
                                else
                                    CommonInfrastructureServices.KillApplicationService.KillApplication();
                            }, $"{nameof(OAuthWebViewSignInView)}.{nameof(OnHttpErrorReceived)} UIThread", _cancellationToken.PublicToken);
                    }
                },
                $"{nameof(OAuthWebViewSignInView)}.{nameof(OnHttpErrorReceived)}", _cancellationToken.PublicToken);
    }

    protected override void OnLayoutDestroy()
    {
        // The null check covers a destroy that arrives when OnLayoutCreated never created the
        // client.
        if (_commonWebViewClient != null)
        {
            _commonWebViewClient.VisitedHistoryUpdated -= OnPageChanged;
            _commonWebViewClient.HttpErrorReceived -= OnHttpErrorReceived;
            _commonWebViewClient.ClientErrorReceived -= OnClientErrorReceived;
            _commonWebViewClient.PageFinished -= OnPageFinished;
        }

        base.OnLayoutDestroy();
    }

    protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<OAuthWebViewSignInViewModel>, OAuthWebViewSignInViewModel> bindingSet)
    {
        base.CreateBindings(view, bindingSet);

        // The URL flows from the view model into the WebView. CurrentWebViewUrl flows back the
        // other way, and RefreshUrlInteraction lets the view model call RefreshUrl.
        bindingSet.BindUrl(WebView, vm => vm.UrlToSetToWebView)
            .BindProperty(this, v => v.CurrentWebViewUrl, vm => vm.CurrentWebViewUrl, BindingMode.OneWayToSource)
            .BindProperty(this, v => v.ShowErrorScreenCommand, vm => vm.ShowErrorScreenCommand)
            .BindViewInteraction(this, v => v.RefreshUrl(), vm => vm.RefreshUrlInteraction);
    }

    private void RefreshUrl()
    {
        // This assumes the client exists, which holds once OnLayoutCreated has run. Without a root
        // URL nothing is loaded and the overlay is left unchanged. Otherwise the overlay is shown
        // again, and OnPageFinished hides it when the page finishes loading.
        if (_commonWebViewClient.RootUrl.IsNullOrEmpty())
            return;

        ProgressCircle!.Visibility = ViewStates.Visible;
        ProgressCircleBackground!.Visibility = ViewStates.Visible;
        WebView!.LoadUrl(_commonWebViewClient.RootUrl);
    }
}
