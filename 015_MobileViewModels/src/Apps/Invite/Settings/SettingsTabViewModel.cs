/*
 * Keeps the invite settings tab's CurrentUrl in step with the invite URL service. Every trigger
 * funnels into RefreshUrl, which starts one shared async operation only while the service reports
 * ready; that operation fetches the settings URL and stores it on success. The triggers are a
 * change in the service's readiness, a culture change made by the user, an update request for the
 * Settings URL type, this tab becoming the top view model, an explicit RefreshToken call, and
 * construction itself. Dispose detaches each of these handlers before it releases the operation
 * and the thread-safe fields.
 */
namespace Mobile.ViewModels.Apps.Invite.Settings;

using System;
using System.Threading.Tasks;
using Base.Tabs;
using Core.Binding.Interaction;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.SafeFields;
using Domain.Async;
using Domain.Application.Ready;
using Domain.CId.Configurations;
using Domain.Localization;
using LocalizedStrings;
using Services.Navigation;
using Mobile.ViewModels.ValueSources;

[Export(InstanceKind.SingleGlobal, new[] { typeof(ISettingsTabViewModel), typeof(SettingsTabViewModel) })]
public sealed class SettingsTabViewModel : TabViewModel, ISettingsTabViewModel
{
    public SettingsTabViewModel(
        ITopViewModelService topViewModelService,
        ICIdInviteUrlService cIdUrlService,
        ISingularAsyncOperationFactory singularAsyncOperationFactory,
        IUrlUpdateRequester urlUpdateRequester,
        ICurrentCultureService currentCultureService,
        Func<IViewInteraction> viewInteractionFactory)
    {
        _topViewModelService = topViewModelService;
        _cIdUrlService = cIdUrlService;
        _currentUrl = ThreadSafeFields.CreateMutable<string>(this, string.Empty);
        // The operation must exist before the subscriptions below and the RefreshUrl call that
        // follows them, because each of those reaches it through RefreshUrl.
        _refreshUrlOperation = singularAsyncOperationFactory.Create(nameof(SettingsTabViewModel), GetInviteUrl);
        _cIdUrlService.IsReadyChanged += RefreshUrl;
        _currentCultureService = currentCultureService;
        _currentCultureService.CurrentCultureChangedByUser += RefreshUrl;
        _topViewModelService.TabOrNavigatableViewModelChanged += TopViewModelService_OnTabOrNavigatableViewModelChanged;
        // Fetches a URL at once if the service is already ready; otherwise the IsReadyChanged
        // handler starts the fetch later.
        RefreshUrl();
        _urlUpdateRequester = urlUpdateRequester;
        _urlUpdateRequester.UpdateRequested += HandleUrlUpdateRequest;

        GoBackViewInteraction = viewInteractionFactory();
        _canGoBack = ThreadSafeFields.CreateMutable<bool>(this, false);
    }

    public override string AnalyticScreenId => "InviteSettings";

    public override string Title => MobileStrings.Settings;

    public string CurrentUrl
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

    // The {0} slot is a composite-format placeholder for a theme value; nothing in this class
    // fills it in.
    public string HelpUrl => "https://help.example/invite/settings/?theme={0}&hideNavigation=true&hideSearch=true";

    private void TopViewModelService_OnTabOrNavigatableViewModelChanged(object prev, object current)
    {
        // Refreshes when this tab becomes the current view model, except when the previous one was
        // an IInviteTabViewModel; in that case the URL already shown is kept.
        if (Equals(current, this) && prev is not IInviteTabViewModel)
        {
            RefreshUrl();
        }
    }

    private void HandleUrlUpdateRequest(UrlType urlType)
    {
        if (urlType == UrlType.Settings)
        {
            RefreshUrl();
        }
    }

    public void RefreshToken()
    {
        RefreshUrl();
    }

    private void RefreshUrl()
    {
        if (_cIdUrlService.IsReady)
        {
            _refreshUrlOperation.Start();
        }
    }

    private async Task GetInviteUrl(IPublicCancellationToken cancellationToken)
    {
        // Readiness is checked again because it may have changed between Start and the moment the
        // operation actually runs.
        if (!_cIdUrlService.IsReady)
        {
            return;
        }

        GetUrlActionResult getSettingsUrlResult = await _cIdUrlService.GetInviteSettingsUrl(cancellationToken);

        // On failure CurrentUrl is left unchanged, so the last fetched URL, or the initial value,
        // stays bound.
        if (getSettingsUrlResult.Succeed)
        {
            CurrentUrl = getSettingsUrlResult.Url.NotNull();
        }
    }

    public override void Dispose()
    {
        _topViewModelService.TabOrNavigatableViewModelChanged -= TopViewModelService_OnTabOrNavigatableViewModelChanged;

        _urlUpdateRequester.UpdateRequested -= HandleUrlUpdateRequest;
        _cIdUrlService.IsReadyChanged -= RefreshUrl;

        _currentCultureService.CurrentCultureChangedByUser -= RefreshUrl;

        _refreshUrlOperation.Dispose();
        _currentUrl.Dispose();
        _canGoBack.Dispose();

        base.Dispose();
    }

    private readonly IThreadSafeField<bool> _canGoBack;

    private readonly ICIdInviteUrlService _cIdUrlService;

    private readonly ICurrentCultureService _currentCultureService;

    private readonly IThreadSafeField<string> _currentUrl;

    private readonly ISingularAsyncOperation _refreshUrlOperation;

    private readonly ITopViewModelService _topViewModelService;

    private readonly IUrlUpdateRequester _urlUpdateRequester;
}
