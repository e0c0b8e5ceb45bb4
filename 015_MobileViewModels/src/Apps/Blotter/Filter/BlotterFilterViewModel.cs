/*
 * Runs the blotter filter screen from load to save. InitializeAsync waits for the filter
 * repository and makes a mutable copy of its filter. It builds both the updating service and the
 * check-box group on that same copy, so ticking a box edits only the copy. Apply, reached from the
 * command or the back button, flushes the copy through the updating service and waits until the
 * service reports all changes applied. It then refreshes the blotter items and closes the screen
 * once.
 */
using System.Threading;
using System.Threading.Tasks;
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Dispatcher;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Async;
using Mobile.Domain.Blotter;
using Mobile.Domain.Blotter.Filter;
using Mobile.Domain.Extensions;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.Blotter.Filter.Options;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Controls.CheckBoxTree;
using Mobile.ViewModels.Extensions;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Apps.Blotter.Filter;

/// <summary>
/// Carries nothing; the screen reads the filter from its repository.
/// </summary>
public class BlotterFilterViewModelParameters
{
}

/// <summary>
/// The blotter's filter screen: one check box per trading account. Changes are kept in a mutable
/// copy of the filter and saved on Apply (or back), after which the items are reloaded.
/// </summary>
[Export<BlotterFilterViewModel>]
public class BlotterFilterViewModel : PageViewModel<BlotterFilterViewModelParameters>, IDroidSpecificCustomBackPressedHandlerViewModel
{
    private readonly IBlotterFilterRepository _blotterFilterRepository;
    private readonly IBlotterFilterUpdatingServiceFactory _blotterFilterUpdatingServiceFactory;
    private readonly IBlotterItemRepository _blotterItemRepository;
    /// <summary>
    /// Cancelled in Dispose, so an Apply still waiting for the save stops waiting.
    /// </summary>
    private readonly PrivateCancellationToken _disposeToken = new();
    private readonly ICalculatedField<bool> _isLoading;
    private readonly IMutableFilterFactory _mutableFilterFactory;
    private readonly INavigationService _navigationService;
    private readonly ITradingAccountsFilterGroupFactory _tradingAccountsFilterGroupFactory;
    /// <summary>
    /// Null until InitializeAsync finishes; until then Apply only closes the screen, since nothing
    /// was loaded to save.
    /// </summary>
    private IBlotterFilterUpdatingService? _filterUpdatingService;
    private bool _isApplying;
    private bool _isScreenClosed;

    public BlotterFilterViewModel(IMainThreadDispatcher mainThreadDispatcher,
        IPrivateCancellationTokenFactory privateCancellationTokenFactory,
        IBlotterFilterRepository blotterFilterRepository, IMutableFilterFactory mutableFilterFactory,
        IBlotterFilterUpdatingServiceFactory blotterFilterUpdatingServiceFactory,
        ITradingAccountsFilterGroupFactory tradingAccountsFilterGroupFactory,
        INavigationService navigationService, IBlotterItemRepository blotterItemRepository,
        IMobileRelayCommandFactory mobileRelayCommandFactory, IValidationAdapterFactory validationAdapterFactory)
        : base(mainThreadDispatcher, privateCancellationTokenFactory, validationAdapterFactory)
    {
        _blotterFilterRepository = blotterFilterRepository;
        _mutableFilterFactory = mutableFilterFactory;
        _blotterFilterUpdatingServiceFactory = blotterFilterUpdatingServiceFactory;
        _tradingAccountsFilterGroupFactory = tradingAccountsFilterGroupFactory;
        _navigationService = navigationService;
        _blotterItemRepository = blotterItemRepository;

        // Loading lasts until the repository is ready and the group exists. The group's setter
        // notifies nothing, so InitializeAsync refreshes this field itself.
        _isLoading = this.CreateCalculatedField(nameof(IsLoading), () => _blotterFilterRepository.IsNotReady() || TradingAccountsGroupViewModel is null);
        ApplyCommand = mobileRelayCommandFactory.Create(Apply);
        _blotterFilterRepository.IsReadyChanged += _isLoading.Refresh;
    }

    public IMobileCommand ApplyCommand { get; }

    public bool IsLoading => _isLoading.Value;

    public ICheckBoxTreeGroupViewModel? TradingAccountsGroupViewModel { get; private set; }

    public override string Title => MobileStrings.TradingAccounts;

    public override string AnalyticScreenId => "BlotterFilter";

    public void HandleBackPressed() => Apply();

    /// <summary>
    /// Saves at once, waits until the save has finished, reloads the items and closes; a second
    /// call while saving closes without saving again.
    /// </summary>
    private async void Apply()
    {
        if (_filterUpdatingService is null || _isApplying)
        {
            CloseScreenOnce();
            return;
        }

        _isApplying = true;
        // The service was created with an infinite delay, so the save is started here explicitly.
        _filterUpdatingService.UpdateImmediately();
        await _filterUpdatingService.AllChangesApplied
            .WaitForValueAsync(true, _disposeToken.PublicToken)
            .HandleCancellation();
        // Items are reloaded only after the save finishes, so the list is fetched under the new
        // filter.
        _blotterItemRepository.Refresh();
        CloseScreenOnce();
    }

    private void CloseScreenOnce()
    {
        // Apply can run from both the command and the back button, and a second Apply during a
        // save also lands here, so the close happens only once.
        if (_isScreenClosed)
            return;

        _isScreenClosed = true;
        _navigationService.TryDisposeAndClose(this);
    }

    protected override async Task InitializeAsync(BlotterFilterViewModelParameters parameters, IPublicCancellationToken cancellationToken)
    {
        await base.InitializeAsync(parameters, cancellationToken);
        // Filter is read only after the repository is ready, so the copy starts from the stored
        // filter.
        await _blotterFilterRepository.ReadyAsync(cancellationToken);

        IMutableFilter mutableFilter = _mutableFilterFactory.ToMutable(_blotterFilterRepository.Filter);
        // Saved only on Apply.
        _filterUpdatingService = _blotterFilterUpdatingServiceFactory.Create(Timeout.InfiniteTimeSpan, mutableFilter);
        TradingAccountsGroupViewModel = _tradingAccountsFilterGroupFactory.Create(mutableFilter);
        // TradingAccountsGroupViewModel has a private auto setter, so its change is raised by hand
        // for the bound view.
        RaisePropertyChanged(nameof(TradingAccountsGroupViewModel));
        _isLoading.Refresh();
    }

    public override void Dispose()
    {
        // Unsubscribed first, so IsReadyChanged can no longer refresh a disposed screen.
        _blotterFilterRepository.IsReadyChanged -= _isLoading.Refresh;
        _filterUpdatingService?.Dispose();
        TradingAccountsGroupViewModel?.Dispose();
        _disposeToken.Cancel();
        ApplyCommand.Dispose();
        base.Dispose();
    }
}
