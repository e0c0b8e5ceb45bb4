/*
 * Shows the check box dialog for any item type implementing ICheckBoxItemViewModel and waits until
 * the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core.Container;
using Mobile.ViewModels.Commands.Async.Factories;
using Mobile.ViewModels.Dialogs.Base;
using Mobile.ViewModels.Dialogs.CheckBoxesDialog;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Services.Dialogs
{
	/// <summary>
	/// Pushes a check box dialog over the items; true once the user confirms it, false when cancelled or closed.
	/// </summary>
	[Export(InstanceKind.Singleton, typeof(ICheckboxControlService))]
	public class CheckboxControlService : ICheckboxControlService
	{
		private readonly IAsyncMobileRelayCommandFactory _asyncMobileRelayCommandFactory;
		private readonly INavigationService _navigationService;

		public CheckboxControlService(INavigationService navigationService, IAsyncMobileRelayCommandFactory asyncMobileRelayCommandFactory)
		{
			_navigationService = navigationService;
			_asyncMobileRelayCommandFactory = asyncMobileRelayCommandFactory;
		}

		public async Task<bool> ShowCheckBoxesControlAsync<T>(Func<string> titleGetter, IEnumerable<T> items, string analyticScreenId)
			where T : ICheckBoxItemViewModel
		{
			// The title is read once, when the dialog is created, and the items are copied into a
			// list of the base interface.
			var viewModel = new CheckBoxesDialogViewModel(titleGetter(), items.Cast<ICheckBoxItemViewModel>().ToList(), analyticScreenId,
				_navigationService, _asyncMobileRelayCommandFactory);
			_navigationService.Push(viewModel);

			// Only the result's success is returned; no other value from the result is passed on.
			return (await viewModel.Result).IsSuccess;
		}
	}
}
