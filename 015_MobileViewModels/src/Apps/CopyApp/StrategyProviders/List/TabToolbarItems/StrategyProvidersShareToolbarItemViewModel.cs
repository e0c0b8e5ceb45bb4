/*
 * Share entry for the toolbar of a single strategy provider. It has no title. Its async command
 * passes the context's provider to the share link service. The provider is read from the context
 * when the command runs, not when the item is built. Dispose releases the command.
 */
using System.Threading.Tasks;
using Core.Binding.Core;
using Core.Container;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Base.TabToolbarItems;
using Mobile.ViewModels.Commands.Async;
using Mobile.ViewModels.Services;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.List.TabToolbarItems;

[Export(InstanceKind.Dependency, typeof(IStrategyProvidersShareToolbarItemViewModel))]
public class StrategyProvidersShareToolbarItemViewModel : ViewModel, IStrategyProvidersShareToolbarItemViewModel
{
    private readonly IStrategyProviderContext _strategyProviderContext;
    private readonly IStrategyProviderShareLinkService _strategyProviderShareLinkService;

    public TabToolbarItemKind Kind { get; } = TabToolbarItemKind.Share;

    public StrategyProvidersShareToolbarItemViewModel(IStrategyProviderContext strategyProviderContext,
        IStrategyProviderShareLinkService strategyProviderShareLinkService)
    {
        _strategyProviderContext = strategyProviderContext;
        _strategyProviderShareLinkService = strategyProviderShareLinkService;

        // Async command created directly; the item owns it and disposes it.
        Command = new AsyncMobileRelayCommand(ShareLink);
    }

    public bool IsVisible => true;

    public IMobileCommand Command { get; }
    
    public string? Title => null;
    
    /// <summary>
    /// Returns the service's task so the async command can await the share.
    /// </summary>
    private Task ShareLink() => 
        _strategyProviderShareLinkService
            .Share(_strategyProviderContext.StrategyProvider);

    public override void Dispose()
    {
        Command?.Dispose();

        base.Dispose();
    }
}
