/*
 * Toolbar item that marks or unmarks the current context provider as a favorite. Kind is
 * UnmarkFavorite while the provider is a favorite and MarkFavorite otherwise. Kind is recomputed
 * on the provider's IsFavoriteChanged event and again after each toggle. The command can run only
 * while the favorites service is ready, and IsReadyChanged re-raises its can-execute. Title is
 * null.
 */
using System.Threading.Tasks;
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Base.TabToolbarItems;
using Mobile.ViewModels.Commands.Async;
using Mobile.ViewModels.Commands.Async.Factories;
using Core.Tools.Extensions;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.List.TabToolbarItems;

[Export(InstanceKind.Dependency, typeof(IStrategyProvidersAddToFavoritesToolbarItemViewModel))]
public class StrategyProvidersAddToFavoritesToolbarItemViewModel : ViewModel, IStrategyProvidersAddToFavoritesToolbarItemViewModel
{
    private readonly IPrivateCancellationToken _cancellationToken;
    private readonly IFavoriteStrategyProvidersService _favoriteStrategyProvidersService;
    private readonly IStrategyProviderContext _strategyProviderContext;
    /// <summary>
    /// Refreshes by calling GetToolbarItemKind, under the Kind property name.
    /// </summary>
    private readonly ICalculatedField<TabToolbarItemKind> _tabToolbarItemKindField;

    public StrategyProvidersAddToFavoritesToolbarItemViewModel(IStrategyProviderContext strategyProviderContext,
        IFavoriteStrategyProvidersService favoriteStrategyProvidersService,
        IPrivateCancellationTokenFactory privateCancellationTokenFactory,
        IAsyncMobileRelayCommandFactory asyncMobileRelayCommandFactory)
    {
        _strategyProviderContext = strategyProviderContext;
        _favoriteStrategyProvidersService = favoriteStrategyProvidersService;

        // Dispose cancels this token, so a toggle that is still awaiting skips its refresh.
        _cancellationToken = privateCancellationTokenFactory.Create();

        _tabToolbarItemKindField = CalculatedFields.CreateCalculatedField<TabToolbarItemKind>
            (this, nameof(Kind), GetToolbarItemKind);

        // The Refresh method group itself is the handler; Dispose removes the same method group
        // from the context's provider.
        _strategyProviderContext.StrategyProvider.IsFavoriteChanged += _tabToolbarItemKindField.Refresh;
        Command = asyncMobileRelayCommandFactory.Create(ToggleFavorite, () => _favoriteStrategyProvidersService.IsReady);
        _favoriteStrategyProvidersService.IsReadyChanged += OnFavoriteStrategyProvidersServiceReadyChanged;
    }

    public TabToolbarItemKind Kind => _tabToolbarItemKindField.Value;

    public bool IsVisible => true;

    public IMobileCommand? Command { get; }
    /// <summary>
    /// This item has no text title.
    /// </summary>
    public string? Title => null;

    private void OnFavoriteStrategyProvidersServiceReadyChanged() => Command?.RaiseCanExecuteChanged();

    private async Task ToggleFavorite()
    {
        // Checks readiness again at run time, apart from the command's can-execute, and returns
        // without toggling when the service is not ready.
        if (!_favoriteStrategyProvidersService.IsReady)
        {
            return;
        }

        await _favoriteStrategyProvidersService.ToggleIsFavorite(_strategyProviderContext.StrategyProvider,
            _cancellationToken.PublicToken).HandleCancellation();

        // True only after Dispose; the item then stops before touching its field.
        if (_cancellationToken.IsCanceled)
        {
            return;
        }

        // Recomputes Kind from the provider's new IsFavorite value, for example switching
        // MarkFavorite to UnmarkFavorite after a successful add.
        _tabToolbarItemKindField.Refresh();
    }

    /// <summary>
    /// A favorite provider shows UnmarkFavorite; a non-favorite shows MarkFavorite.
    /// </summary>
    private TabToolbarItemKind GetToolbarItemKind()
        => _strategyProviderContext.StrategyProvider.IsFavorite ? TabToolbarItemKind.UnmarkFavorite : TabToolbarItemKind.MarkFavorite;

    public override void Dispose()
    {
        _strategyProviderContext.StrategyProvider.IsFavoriteChanged -= _tabToolbarItemKindField.Refresh;
        // Cancelled after the provider handler is removed, ending any pending toggle before the
        // command is disposed.
        _cancellationToken.Cancel();
        _favoriteStrategyProvidersService.IsReadyChanged -= OnFavoriteStrategyProvidersServiceReadyChanged;
        Command?.Dispose();

        base.Dispose();
    }
}
