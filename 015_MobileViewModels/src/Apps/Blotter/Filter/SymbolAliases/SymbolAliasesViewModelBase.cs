/*
 * Shared page view model for choosing which symbol aliases the blotter filter includes.
 * InitializeAsync starts the alias and symbol loads and waits for them and for the filter
 * repository. It then copies the current filter into a mutable filter, creates an updating service
 * for that filter, and builds one checkbox group of alias options bound to it. Apply is reached
 * from ApplyCommand or HandleBackPressed. It flushes pending changes, waits until all of them are
 * applied, refreshes the blotter items and closes the page. Subclasses choose the alias text and
 * the item type.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Core.Binding.Core;
using Core.Tools;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.Dispatcher;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Async;
using Mobile.Domain.Blotter;
using Mobile.Domain.Blotter.Events;
using Mobile.Domain.Blotter.Filter;
using Mobile.Domain.Blotter.Filter.Update;
using Mobile.Domain.Extensions;
using Mobile.Domain.Repositories;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Aliases;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.Blotter.Filter.Options;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Controls.CheckBoxTree;
using Mobile.ViewModels.Extensions;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Apps.Blotter.Filter.SymbolAliases;

/// <summary>
/// Carries no data; it only fills the type argument of PageViewModel.
/// </summary>
public class SymbolAliasesViewModelParameters
{
}

public abstract class SymbolAliasesViewModelBase
    : PageViewModel<SymbolAliasesViewModelParameters>, IBlotterFilterSettingsViewModel, IDroidSpecificCustomBackPressedHandlerViewModel
{
    private readonly IBlotterFilterRepository _blotterFilterRepository;
    private readonly IBlotterFilterUpdatingServiceFactory _blotterFilterUpdatingServiceFactory;
    private readonly IBlotterItemRepository _blotterItemRepository;

    private readonly PrivateCancellationToken _disposeToken = new();
    private readonly IFilterGroupViewModelFactory _filterGroupViewModelFactory;

    private readonly IFilterOptionFactory _filterOptionFactory;
    private readonly ICalculatedField<bool> _isLoading;
    private readonly ILazyLightSymbolRepository _lazyLightSymbolRepository;
    private readonly ILazySymbolAliasesRepository _lazySymbolAliasesRepository;
    private readonly IMutableFilterFactory _mutableFilterFactory;
    private readonly INavigationService _navigationService;

    /// <summary>
    /// Set when Apply starts flushing, so a second Apply or back press closes at once instead of
    /// flushing again.
    /// </summary>
    private bool _backButtonPressed;
    private IBlotterFilterUpdatingService? _filterUpdatingService;
    /// <summary>
    /// Guards CloseScreenOnce so the page is disposed and closed a single time, even when Apply
    /// runs twice.
    /// </summary>
    private bool _isScreenClosed;

    protected SymbolAliasesViewModelBase(IMainThreadDispatcher mainThreadDispatcher,
        IPrivateCancellationTokenFactory privateCancellationTokenFactory, ILazySymbolAliasesRepository lazySymbolAliasesRepository,
        ILazyLightSymbolRepository lazyLightSymbolRepository,
        IBlotterFilterRepository blotterFilterRepository, IMutableFilterFactory mutableFilterFactory,
        IBlotterFilterUpdatingServiceFactory blotterFilterUpdatingServiceFactory,
        IFilterOptionFactory filterOptionFactory, IFilterGroupViewModelFactory filterGroupViewModelFactory,
        INavigationService navigationService,
        IBlotterItemRepository blotterItemRepository,
        IMobileRelayCommandFactory mobileRelayCommandFactory, IValidationAdapterFactory validationAdapterFactory)
        : base(mainThreadDispatcher, privateCancellationTokenFactory, validationAdapterFactory)
    {
        _lazySymbolAliasesRepository = lazySymbolAliasesRepository;
        _lazyLightSymbolRepository = lazyLightSymbolRepository;
        _blotterFilterRepository = blotterFilterRepository;
        _mutableFilterFactory = mutableFilterFactory;
        _blotterFilterUpdatingServiceFactory = blotterFilterUpdatingServiceFactory;
        _filterOptionFactory = filterOptionFactory;
        _filterGroupViewModelFactory = filterGroupViewModelFactory;
        _navigationService = navigationService;
        _blotterItemRepository = blotterItemRepository;

        _isLoading = this.CreateCalculatedField(nameof(IsLoading), CalculateIsLoading);

        ApplyCommand = mobileRelayCommandFactory.Create(Apply);
        // IsLoading is recomputed whenever the repository's readiness changes, and once more after
        // initialization builds the group; Dispose removes this handler.
        _blotterFilterRepository.IsReadyChanged += _isLoading.Refresh;
    }

    protected abstract Func<SymbolAlias, string> AliasGetter { get; }

    public IMobileCommand ApplyCommand { get; set; }

    public bool IsLoading => _isLoading.Value;

    public ICheckBoxTreeGroupViewModel? AllItemsGroupViewModel { get; private set; }

    public string SelectAllCaption => MobileStrings.SelectAllSymbols;

    public string DeselectAllCaption => MobileStrings.DeselectAllSymbols;
    public override string Title => MobileStrings.Symbols;

    protected abstract BlotterItemType ItemType { get; }

    public void HandleBackPressed() => Apply();

    /// <summary>
    /// Before initialization finishes there is no updating service and nothing to save, so the page
    /// just closes. Otherwise the flag is set before awaiting, so a repeated press during the wait
    /// takes the first branch and closes without waiting.
    /// </summary>
    private async void Apply()
    {
        if (_filterUpdatingService is null || _backButtonPressed)
        {
            CloseScreenOnce();
            return;
        }

        _backButtonPressed = true;
        _filterUpdatingService.UpdateImmediately();
        // Waits until AllChangesApplied becomes true; cancelling _disposeToken in Dispose ends
        // this wait.
        await _filterUpdatingService.AllChangesApplied
            .WaitForValueAsync(true, _disposeToken.PublicToken)
            .HandleCancellation();
        // Runs after the wait, so the blotter items refresh only once the changes are applied.
        _blotterItemRepository.Refresh();
        CloseScreenOnce();
    }

    private void CloseScreenOnce()
    {
        if (_isScreenClosed)
            return;

        _isScreenClosed = true;
        _navigationService.TryDisposeAndClose(this);
    }

    /// <summary>
    /// True while the filter repository is not ready or the alias group is still null, which covers
    /// the whole of InitializeAsync.
    /// </summary>
    private bool CalculateIsLoading() =>
        _blotterFilterRepository.IsNotReady() || AllItemsGroupViewModel is null;

    protected override async Task InitializeAsync(SymbolAliasesViewModelParameters parameters,
        IPublicCancellationToken cancellationToken)
    {
        // The lazy loads are started first; the ReadyAsync calls below then wait for them together
        // with the filter repository.
        _lazySymbolAliasesRepository.LoadSymbolAliasesIfNeeded();
        _lazyLightSymbolRepository.LoadItemsIfNeeded();
        await base.InitializeAsync(parameters, cancellationToken);
        await Task.WhenAll(
            _blotterFilterRepository.ReadyAsync(cancellationToken),
            _blotterFilterRepository.LoadingAsync(cancellationToken),
            _lazySymbolAliasesRepository.ReadyAsync(cancellationToken),
            _lazyLightSymbolRepository.ReadyAsync(cancellationToken));

        // Both the updating service and every alias option receive this same mutable filter
        // instance, taken after the repository is ready.
        IMutableFilter mutableFilter = _mutableFilterFactory.ToMutable(_blotterFilterRepository.Filter);
        _filterUpdatingService = _blotterFilterUpdatingServiceFactory.Create(Timeout.InfiniteTimeSpan, mutableFilter);
        SetAllItemsGroupViewModel(mutableFilter);

        _isLoading.Refresh();
    }

    private void SetAllItemsGroupViewModel(IMutableFilter mutableFilter)
    {
        // Keeps aliases whose alias text HasChars and whose Name matches an enabled symbol, then
        // keeps the first alias per alias text. Example: aliases for enabled symbols A and B that
        // both map to text X give one option, built from whichever comes first in Items.
        IFilterOption[] items = _lazySymbolAliasesRepository.Items
            .Where(alias => AliasGetter(alias).HasChars())
            .Where(alias => _lazyLightSymbolRepository.EnabledSymbols.Any(symbol => symbol.Name == alias.Name))
            .GroupBy(AliasGetter)
            .Select(grouping => grouping.First())
            .Select(alias => _filterOptionFactory.CreateSymbolAliasOption(mutableFilter, alias, ItemType)).ToArray();

        AllItemsGroupViewModel = _filterGroupViewModelFactory.Create(MobileStrings.AllSymbols, items);
        // Raised by hand because the private auto-property setter does not notify.
        RaisePropertyChanged(nameof(AllItemsGroupViewModel));
    }

    /// <summary>
    /// Unsubscribes the readiness handler, disposes the service and group if InitializeAsync
    /// created them, and cancels _disposeToken so a pending Apply wait stops.
    /// </summary>
    public override void Dispose()
    {
        _blotterFilterRepository.IsReadyChanged -= _isLoading.Refresh;
        _filterUpdatingService?.Dispose();
        AllItemsGroupViewModel?.Dispose();

        _disposeToken.Cancel();
        ApplyCommand.Dispose();
        base.Dispose();
    }
}
