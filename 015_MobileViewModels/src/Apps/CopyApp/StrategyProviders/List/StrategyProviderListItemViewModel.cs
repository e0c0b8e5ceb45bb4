/*
 * Backs one row in the strategy provider list. It exposes the provider's Id, a live IsFavorite
 * flag, ROI chart and main details child view models, and commands to share, toggle favorite
 * status and open the details page. Three event subscriptions keep it current: the provider's
 * IsFavoriteChanged refreshes IsFavorite, the filter storage's SettingsChanged pushes the ROI
 * period into the chart, and the favorites service's IsReadyChanged re-evaluates whether the
 * toggle command can run. Dispose removes all three handlers, cancels any toggle in progress, and
 * disposes the commands and child view models. A second Dispose call is logged and ignored.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Threading.Tasks;
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Copy.Roi;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.Copy.StrategyProviders.Filter;
using Mobile.ViewModels.Apps.CopyApp.StrategyProviders.Details;
using Mobile.ViewModels.Apps.CopyApp.RoiChart;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands.Async.Factories;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Services.Navigation;
using Core.Tools.Extensions;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.List;

[Export(InstanceKind.Dependency, typeof(IStrategyProviderListItemViewModel))]
public class StrategyProviderListItemViewModel : ViewModel, IStrategyProviderListItemViewModel
{
    /// <summary>
    /// Static logger shared by every instance; the only thing it reports is a repeated Dispose.
    /// </summary>
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(StrategyProviderListItemViewModel));
    /// <summary>
    /// One token per row; Dispose cancels it so a pending toggle ends and the refresh after it is
    /// skipped.
    /// </summary>
    private readonly IPrivateCancellationToken _cancellationToken;
    private readonly IFavoriteStrategyProvidersService _favoriteStrategyProvidersService;
    /// <summary>
    /// Reads _strategyProvider.IsFavorite only when Refresh is called, under the IsFavorite
    /// property name, so every path that changes favorite status must call Refresh.
    /// </summary>
    private readonly ICalculatedField<bool> _isFavoriteField;
    private readonly INavigationService _navigationService;
    private readonly IStrategyProvider _strategyProvider;
    private readonly IStrategyProvidersFilterSettingsStorage _strategyProvidersFilterSettingsStorage;
    private readonly IStrategyProviderShareLinkService _strategyProviderShareLinkService;
    /// <summary>
    /// Set on the first Dispose; later calls see it and return early.
    /// </summary>
    private bool _disposed;

    public StrategyProviderListItemViewModel(
        IStrategyProvider strategyProvider,
        bool isOnFavoritesList,
        IRoiChartViewModelFactory roiChartViewModelFactory,
        Func<IStrategyProvider, IStrategyProviderMainDetailsViewModel> strategyProviderMainDetailsViewModelFactory,
        IMobileRelayCommandFactory mobileRelayCommandFactory,
        IAsyncMobileRelayCommandFactory asyncMobileRelayCommandFactory,
        IStrategyProviderShareLinkService strategyProviderShareLinkService,
        INavigationCommandFactory navigationCommandFactory,
        INavigationService navigationService,
        IFavoriteStrategyProvidersService favoriteStrategyProvidersService,
        IStrategyProvidersFilterSettingsStorage strategyProvidersFilterSettingsStorage,
        IPrivateCancellationTokenFactory privateCancellationTokenFactory)
    {
        Id = strategyProvider.Id;

        _strategyProvider = strategyProvider;

        IsOnFavoritesList = isOnFavoritesList;
        _strategyProviderShareLinkService = strategyProviderShareLinkService;
        _navigationService = navigationService;
        _favoriteStrategyProvidersService = favoriteStrategyProvidersService;
        _strategyProvidersFilterSettingsStorage = strategyProvidersFilterSettingsStorage;

        // Its PublicToken is passed to ToggleIsFavorite, and its IsCanceled flag is checked after
        // that await.
        _cancellationToken = privateCancellationTokenFactory.Create();

        _strategyProvider.IsFavoriteChanged += OnIsFavoriteStatusChanged;

        // The chart starts with the ROI period from the current filter settings; later changes
        // arrive through OnStrategyProvidersFilterSettingsStorageSettingsChanged.
        RoiChartViewModel = roiChartViewModelFactory.CreateStrategyProviderRoiChartViewModel(_strategyProvider, GetStatisticPeriod());
        MainDetailsViewModel = strategyProviderMainDetailsViewModelFactory.Invoke(_strategyProvider);

        _isFavoriteField = CalculatedFields.CreateCalculatedField(this, nameof(IsFavorite),
            () => _strategyProvider.IsFavorite);

        ShareCommand = mobileRelayCommandFactory.Create(ShareLink);
        // Can-execute reads the favorites service's IsReady, and it is re-raised whenever
        // IsReadyChanged fires.
        ToggleIsFavoriteStatusCommand =
            asyncMobileRelayCommandFactory.Create(ToggleIsFavoriteStatus, () => _favoriteStrategyProvidersService.IsReady);
        ShowDetailsCommand = navigationCommandFactory.Create(ShowStrategyProviderDetails);

        // Unsubscribed in Dispose along with IsReadyChanged and IsFavoriteChanged.
        _strategyProvidersFilterSettingsStorage.SettingsChanged += OnStrategyProvidersFilterSettingsStorageSettingsChanged;

        _favoriteStrategyProvidersService.IsReadyChanged += OnFavoriteStrategyProvidersServiceIsReadyChanged;
    }

    public long Id { get; }

    public bool IsFavorite => _isFavoriteField.Value;

    public bool IsOnFavoritesList { get; }

    public IRoiChartViewModel RoiChartViewModel { get; }

    public IStrategyProviderMainDetailsViewModel MainDetailsViewModel { get; }

    public IMobileCommand ShareCommand { get; }
    
    public IMobileCommand ToggleIsFavoriteStatusCommand { get; }
    
    public IMobileCommand ShowDetailsCommand { get; }

    private void OnFavoriteStrategyProvidersServiceIsReadyChanged() => ToggleIsFavoriteStatusCommand.RaiseCanExecuteChanged();

    private StrategyRoiPeriod GetStatisticPeriod() => _strategyProvidersFilterSettingsStorage.CurrentSettings.RoiPeriod;

    /// <summary>
    /// Assigns the period freshly read from storage; for example, choosing a new ROI period in the
    /// filter re-targets every live row's chart.
    /// </summary>
    private void OnStrategyProvidersFilterSettingsStorageSettingsChanged() => RoiChartViewModel.StrategyRoiPeriod = GetStatisticPeriod();

    /// <summary>
    /// Covers changes made anywhere, including another screen toggling the same provider.
    /// </summary>
    private void OnIsFavoriteStatusChanged() => _isFavoriteField.Refresh();

    private async Task ToggleIsFavoriteStatus()
    {
        // The token lets Dispose interrupt the call; HandleCancellation is applied to the returned
        // task before awaiting.
        await _favoriteStrategyProvidersService.ToggleIsFavorite(_strategyProvider, _cancellationToken.PublicToken).HandleCancellation();

        // The row may have been disposed while awaiting; in that case the field is left alone.
        if (_cancellationToken.IsCanceled)
        {
            return;
        }

        // Refreshes right after the toggle so IsFavorite reflects the result even if
        // IsFavoriteChanged has not fired.
        _isFavoriteField.Refresh();
    }

    private void ShareLink() => _strategyProviderShareLinkService.Share(_strategyProvider);

    /// <summary>
    /// Only the provider Id goes into the navigation parameters, not the provider object.
    /// </summary>
    private void ShowStrategyProviderDetails() =>
        _navigationService.Push(typeof(StrategyProviderDetailsTabbedViewModel),
            StrategyProviderDetailsTabbedViewModelParameters.Create(_strategyProvider.Id));

    public override void Dispose()
    {
        if (_disposed)
        {
            // Logs and returns, so the handler removal and disposal below run only once.
            _logger.Error($"CTXM-9487 Double dispose is prohibited for {GetType().Name}");

            return;
        }

        _disposed = true;

        _favoriteStrategyProvidersService.IsReadyChanged -= OnFavoriteStrategyProvidersServiceIsReadyChanged;
        _strategyProvidersFilterSettingsStorage.SettingsChanged -= OnStrategyProvidersFilterSettingsStorageSettingsChanged;
        _strategyProvider.IsFavoriteChanged -= OnIsFavoriteStatusChanged;

        // Cancelled before the commands are disposed, so an in-flight ToggleIsFavoriteStatus stops
        // before reaching its refresh.
        _cancellationToken.Cancel();

        ShareCommand.Dispose();
        ShowDetailsCommand.Dispose();

        RoiChartViewModel.Dispose();
        MainDetailsViewModel.Dispose();
        ToggleIsFavoriteStatusCommand.Dispose();

        base.Dispose();
    }
}
