using Mobile.ViewModels.Commands.Navigation;

namespace Mobile.ViewModels.Apps.Blotter.Items.Copy;

/// <summary>
/// Blotter card of a strategy the user copies: ContentViewModel supplies the body, the ROI chart
/// shows only with IsChartVisible, and ShowDetailsText labels the details command.
/// </summary>
public interface ICopyFollowingViewModel : IBlotterItemViewModel
{
    string Title { get; }

    ICopyFollowingContentViewModel ContentViewModel { get; }

    bool IsChartVisible { get; }

    string ShowDetailsText { get; }

    INavigationCommand ShowDetailsCommand { get; }
}
