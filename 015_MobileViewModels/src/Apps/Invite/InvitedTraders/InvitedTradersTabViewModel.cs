/*
 * A tab view model that shows the invited-traders web page, a badge with the invited count, and
 * back-navigation state for the embedded web view. The page URL is fetched asynchronously from the
 * invite URL service through a singular async operation. That operation starts when the service
 * becomes ready, when the user changes culture, or when an update is requested for the invited URL
 * type. A failed fetch leaves the earlier URL in place. The badge mirrors the count repository's
 * display string, and activating the tab resets that repository's local counter.
 */
using System;
using System.Threading.Tasks;
using Core.Binding.Interaction;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.CId.Configurations;
using Mobile.Domain.Localization;
using Mobile.Domain.Repositories;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Controls.WebView;
using Mobile.ViewModels.Services.Analytic;
using Mobile.Domain.Async;
using static Core.Tools.Extensions.ObjectExtensions;

namespace Mobile.ViewModels.Apps.Invite.InvitedTraders
{
    [Export(InstanceKind.TransientPerExportRequest, typeof(IInvitedTradersTabViewModel), typeof(InvitedTradersTabViewModel))]
    public sealed class InvitedTradersTabViewModel
        : TabViewModel, IInvitedTradersTabViewModel, Mobile.ViewModels.Controls.WebView.IWebViewContainer
    {
        private readonly ICalculatedField<string> _badgeTextField;
        private readonly IThreadSafeField<bool> _canGoBack;
        private readonly ICIdInviteUrlService _cIdUrlService;
        private readonly ICurrentCultureService _currentCultureService;
        private readonly IThreadSafeField<string?> _currentUrl;
        private readonly IInvitedTradersCountRepository _invitedTradersCountRepository;

        private readonly ISingularAsyncOperation _refreshUrlOperation;
        private readonly IUrlUpdateRequester _urlUpdateRequester;

        public InvitedTradersTabViewModel(ICIdInviteUrlService cIdUrlService,
            ISingularAsyncOperationFactory singularAsyncOperationFactory,
            IUrlUpdateRequester urlUpdateRequester, ICurrentCultureService currentCultureService,
            IInvitedTradersCountRepository invitedTradersCountRepository,
            Func<IViewInteraction> viewInteractionFactory)
        {
            _cIdUrlService = cIdUrlService;
            _currentCultureService = currentCultureService;
            _invitedTradersCountRepository = invitedTradersCountRepository;
            _urlUpdateRequester = urlUpdateRequester;

            // The URL starts as an empty string rather than null, and it keeps its last value
            // until a fetch succeeds.
            _currentUrl = this.CreateMutable(string.Empty);

            _badgeTextField =
                this.CreateCalculatedField(nameof(BadgeText), () => _invitedTradersCountRepository.InvitedTradersCountDisplayString);

            _cIdUrlService.IsReadyChanged += RefreshUrl;
            _currentCultureService.CurrentCultureChangedByUser += RefreshUrl;
            _urlUpdateRequester.UpdateRequested += HandleUrlUpdateRequest;
            _invitedTradersCountRepository.InvitedTradersCountDisplayStringChanged += RefreshBadgeText;
            // All refresh triggers start this single operation object, which wraps
            // GetInvitedTradersUrl and is named after this type.
            _refreshUrlOperation = singularAsyncOperationFactory.Create(nameof(InvitedTradersTabViewModel),
                GetInvitedTradersUrl);
            GoBackViewInteraction = viewInteractionFactory();

            _canGoBack = this.CreateMutable<bool>();
      
            // The initial load must come after the operation is created, because RefreshUrl calls
            // Start on it. If the service is not ready yet, this call does nothing and
            // IsReadyChanged triggers the load later.
            RefreshUrl();
        }

        public override string AnalyticScreenId => "InvitedTraders";

        public override string Title => MobileStrings.InvitedTradersTitle;

        public string? CurrentUrl
        {
            get => _currentUrl.Get();
            set => _currentUrl.Set(value);
        }

        public bool CanGoBack
        {
            get => _canGoBack.Get();
            set => _canGoBack.Set(value);
        }

        public IViewInteraction GoBackViewInteraction { get; }

        /// <summary>
        /// The theme placeholder {0} is left unformatted here.
        /// </summary>
        public string HelpUrl =>
            "https://help.example/invite/invited-traders/?theme={0}&hideNavigation=true&hideSearch=true";

        public string BadgeText => _badgeTextField.Value;

        /// <summary>
        /// Opening the tab clears the repository's local counter, while OnDeactivated has no work
        /// to do.
        /// </summary>
        public void OnActivated()
        {
            _invitedTradersCountRepository.ResetLocalCounter();
        }

        public void OnDeactivated()
        {
        }

        private void RefreshBadgeText()
        {
            _badgeTextField.Refresh();
        }

        private void HandleUrlUpdateRequest(UrlType urlType)
        {
            // Requests for other URL types are ignored, and only UrlType.Invited reloads this tab.
            if (urlType == UrlType.Invited)
            {
                RefreshUrl();
            }
        }

        private void RefreshUrl()
        {
            // Nothing starts while the service is not ready. IsReadyChanged calls this method
            // again when readiness changes.
            if (!_cIdUrlService.IsReady)
            {
                return;
            }

            _refreshUrlOperation.Start();
        }

        private async Task GetInvitedTradersUrl(IPublicCancellationToken cancellationToken)
        {
            // Readiness is checked again because it may have changed between Start and the moment
            // this body runs.
            if (!_cIdUrlService.IsReady)
            {
                return;
            }

            var cIdInvitedTraderItem = await _cIdUrlService.GetInvitedTradersUrl(cancellationToken);
            // On failure, CurrentUrl stays as it was. That means the empty initial string if no
            // fetch has succeeded yet.
            if (cIdInvitedTraderItem.Succeed)
            {
                CurrentUrl = cIdInvitedTraderItem.Url.NotNull();
            }
        }

        /// <summary>
        /// Every handler subscribed in the constructor is removed before the operation and fields
        /// are disposed. This stops these sources from starting a refresh on a disposed operation.
        /// </summary>
        public override void Dispose()
        {
            _urlUpdateRequester.UpdateRequested -= HandleUrlUpdateRequest;
            _cIdUrlService.IsReadyChanged -= RefreshUrl;
            _currentCultureService.CurrentCultureChangedByUser -= RefreshUrl;
            _invitedTradersCountRepository.InvitedTradersCountDisplayStringChanged -= RefreshBadgeText;
            _refreshUrlOperation.Dispose();
            _currentUrl.Dispose();
            _canGoBack.Dispose();
            base.Dispose();
        }
    }
}
