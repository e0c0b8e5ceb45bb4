/*
 * Command that opens the sort dialog by pushing its view model type through the navigation
 * service. The work sits in ExecuteForMainThread, so the base command decides when it runs.
 */
using Core.Container;
using Mobile.ViewModels.Apps.CopyApp.StrategyProviders.List.TabToolbarItems;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.Droid.ViewModels.Apps.Copy
{
	/// <summary>
	/// Opens the dialog that picks the sort order of the strategy list.
	/// </summary>
	[Export(InstanceKind.PerDependency, typeof(IShowSortStrategyProvidersDialogCommand))]
	public sealed class ShowSortStrategyProvidersDialogCommand : MobileCommandBase, IShowSortStrategyProvidersDialogCommand
	{
		private readonly INavigationService _navigationService;

		public ShowSortStrategyProvidersDialogCommand(INavigationService navigationService)
			: base(true, true)
		{
			_navigationService = navigationService;
		}

		protected override void ExecuteForMainThread()
		{
			// The dialog view model is named by type, so navigation creates the instance.
			_navigationService.Push(typeof(SortStrategyProvidersDialogFragmentViewModel));
		}
	}
}
