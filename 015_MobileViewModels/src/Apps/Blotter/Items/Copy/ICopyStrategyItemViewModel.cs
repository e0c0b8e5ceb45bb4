/*
 * Blotter card for a copy strategy: a title, the nested content view model, and a details link
 * with its text and navigation command.
 */
using Core.Binding.Core;
using Mobile.ViewModels.Commands.Navigation;

namespace Mobile.ViewModels.Apps.Blotter.Items.Copy;

public interface ICopyStrategyItemViewModel : IBlotterItemViewModel
{
    string Title { get; }

    ICopyStrategyContentViewModel ContentViewModel { get; }

    string ShowDetailsText { get; }

    INavigationCommand ShowDetailsCommand { get; }
}
