using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;

namespace Mobile.ViewModels.Chart.IndicatorList.AddIndicator;

/// <summary>
/// Group row of the add-indicator list. It keeps the items it is given in their order and owns them.
/// </summary>
public sealed class AddIndicatorGroupViewModel : ExpandableViewModelBase<IIndicatorItemViewModelBase>, IAddIndicatorGroupViewModel
{
    private readonly IIndicatorItemViewModelBase[] _items;

    public AddIndicatorGroupViewModel(string name,
                                      bool isExpanded,
                                      IIndicatorItemViewModelBase[] items,
                                      IMobileRelayCommandFactory mobileRelayCommandFactory)
        : base(mobileRelayCommandFactory)
    {
        Name = name;
        _items = items;
        IsExpanded = isExpanded;
    }

    public string Name { get; }

    public override IEnumerable<IIndicatorItemViewModelBase> Items => _items;

    public override void Dispose()
    {
        foreach (var item in _items)
        {
            item.Dispose();
        }

        base.Dispose();
    }
}
