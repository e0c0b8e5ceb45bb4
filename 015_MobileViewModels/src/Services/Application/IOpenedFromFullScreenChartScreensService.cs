/*
 * Takes open and close notifications for navigatable view models, passing the view model to both
 * calls.
 */
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Services.Application;

public interface IOpenedFromFullScreenChartScreensService
{
    void NotifyScreenOpened(INavigatableViewModel viewModel);

    void NotifyScreenClosed(INavigatableViewModel viewModel);
}
