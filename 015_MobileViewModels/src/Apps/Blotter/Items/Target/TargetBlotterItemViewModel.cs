using System;
using Mobile.Domain.Analytic;
using Mobile.Domain.Blotter.Events;
using Mobile.ViewModels.Apps.Blotter.ValueSources;

namespace Mobile.ViewModels.Apps.Blotter.Items.Target;

/// <summary>
/// A trading signal of the feed: its symbol's name (the signal's alias when the symbol is not known) over the
/// target card, which it owns.
/// </summary>
[Core.Container.Export(Core.Container.InstanceKind.Transient, typeof(ITargetBlotterItemViewModel))]
public sealed class TargetBlotterItemViewModel : BlotterItemViewModelBase, ITargetBlotterItemViewModel
{
    public TargetBlotterItemViewModel(
        ITargetBlotterItem blotterItem,
        IBlotterTimeValueSourceFactory blotterTimeValueSourceFactory,
        IAnalyticService analyticService,
        Func<ITargetBlotterItem, IBlotterTargetCardContentViewModel> contentViewModelFactory)
        : base(blotterItem, blotterTimeValueSourceFactory, analyticService)
    {
        Title = blotterItem.SymbolModel?.Name ?? blotterItem.TradingCentralTarget.SymbolAlias;
        ContentViewModel = contentViewModelFactory(blotterItem);
    }

    public IBlotterTargetCardContentViewModel ContentViewModel { get; }

    public string Title { get; }

    public override void Dispose()
    {
        ContentViewModel.Dispose();
        base.Dispose();
    }
}
