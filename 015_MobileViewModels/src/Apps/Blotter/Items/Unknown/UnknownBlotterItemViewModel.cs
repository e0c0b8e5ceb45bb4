using Mobile.Domain.Analytic;
using Mobile.Domain.Blotter.Events;
using Mobile.ViewModels.Apps.Blotter.ValueSources;

namespace Mobile.ViewModels.Apps.Blotter.Items.Unknown;

/// <summary>
/// The plain row for a feed item without a row of its own: its kind and time. For a record of an
/// unmapped server type, ProtocolEventType is that type's number; otherwise the item's kind.
/// </summary>
public sealed class UnknownBlotterItemViewModel : BlotterItemViewModelBase, IUnknownBlotterItemViewModel
{
    public UnknownBlotterItemViewModel(IBlotterItem blotterItem, IBlotterTimeValueSourceFactory blotterTimeValueSourceFactory, IAnalyticService analyticService)
        : base(blotterItem, blotterTimeValueSourceFactory, analyticService)
    {
        ProtocolEventType = blotterItem is IUnknownBlotterItem unknown ? unknown.ProtocolEventType : (long)blotterItem.ItemType;
    }

    public long ProtocolEventType { get; }
}
