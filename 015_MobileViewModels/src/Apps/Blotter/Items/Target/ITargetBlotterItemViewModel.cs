/*
 * Blotter item for a target, pairing a title with its card content.
 */
namespace Mobile.ViewModels.Apps.Blotter.Items.Target;

public interface ITargetBlotterItemViewModel : IBlotterItemViewModel
{
    IBlotterTargetCardContentViewModel ContentViewModel { get; }

    string Title { get; }
}
