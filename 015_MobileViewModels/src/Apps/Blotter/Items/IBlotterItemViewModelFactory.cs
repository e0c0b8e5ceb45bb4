using Mobile.Domain.Blotter.Events;

namespace Mobile.ViewModels.Apps.Blotter.Items
{
    /// <summary>
    /// Creates the feed view model matching the kind of a blotter item.
    /// </summary>
    public interface IBlotterItemViewModelFactory
    {
        IBlotterItemViewModel Create(IBlotterItem blotterItem);
    }
}
