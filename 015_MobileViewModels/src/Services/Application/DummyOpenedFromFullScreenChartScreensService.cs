/*
 * Implements IOpenedFromFullScreenChartScreensService with both notifications ignoring the view
 * model passed in.
 */
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Services.Application
{
	public class DummyOpenedFromFullScreenChartScreensService : IOpenedFromFullScreenChartScreensService
	{
		public void NotifyScreenOpened(INavigatableViewModel viewModel)
		{
		}

		public void NotifyScreenClosed(INavigatableViewModel viewModel)
		{
		}
	}
}
