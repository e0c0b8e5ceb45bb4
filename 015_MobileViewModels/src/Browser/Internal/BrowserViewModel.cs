/*
 * Browser view model that closes itself once the web view reaches a finish URL. The view writes
 * CurrentWebViewUrl, and the backing thread-safe field is given OnCurrentWebViewUrlChanged as its
 * callback. That handler asks the navigation service to dispose and close this view model when the
 * URL matches. CanGoBack and GoBackViewInteraction are plain state and an interaction handle for
 * the view's back navigation.
 */
using System;
using Mobile.ViewModels.Controls.WebView;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.Navigation;
using Core.Binding.Interaction;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.SafeFields;

namespace Mobile.ViewModels.Browser.Internal
{
    public class BrowserViewModel : Base.ViewModel, IBrowserViewModel
    {
        private readonly IThreadSafeField<bool> _canGoBack;
        private readonly IThreadSafeField<string?> _currentWebViewUrlField;
        private readonly string? _finishUrl;
        private readonly INavigationService _navigationService;

        public BrowserViewModel(string? initialUrl, string title, string? finishUrl,
            INavigationService navigationService, Func<IViewInteraction> viewInteractionFactory)
        {
            _finishUrl = finishUrl;
            _navigationService = navigationService;
            InitialUrl = initialUrl;
            Title = title;
            _currentWebViewUrlField =
                ThreadSafeFields.CreateMutable<string?>(this, OnCurrentWebViewUrlChanged);
            GoBackViewInteraction = viewInteractionFactory();
            _canGoBack = ThreadSafeFields.CreateMutable(this, false);
        }

        public string? CurrentWebViewUrl
        {
            get => _currentWebViewUrlField.Get();
            set => _currentWebViewUrlField.Set(value);
        }

        public string Title { get; }

        public string AnalyticScreenId => "Browser";

        public bool CanGoBack
        {
            get => _canGoBack.Get();
            set => _canGoBack.Set(value);
        }

        public IViewInteraction GoBackViewInteraction { get; }

        public string? InitialUrl { get; }

        private void OnCurrentWebViewUrlChanged(string? currentWebViewUrl)
        {
            // The match is a substring test, not equality. A finish URL of "done" matches
            // "login/done?code=1". A null, empty or whitespace finish URL turns the check off, and
            // a null current URL never matches.
            if (string.IsNullOrWhiteSpace(_finishUrl) == false
                && currentWebViewUrl != null && currentWebViewUrl.Contains(_finishUrl))
            {
                _navigationService.TryDisposeAndClose(this);
            }
        }

        public override void Dispose()
        {
            // Both fields were created in the constructor, so they are released before the base
            // view model.
            _currentWebViewUrlField.Dispose();
            _canGoBack.Dispose();
            base.Dispose();
        }
    }
}
