/*
 * Maps each dialog call onto a dialog view model pushed on the navigation stack. Confirmation
 * dialogs complete a TaskCompletionSource with the DialogButton that was pressed, and this class
 * then turns that button into a DialogResult. The other dialogs derive from
 * DialogWithResultViewModelBase, and their Result task is returned as it is. Each dialog view
 * model gets the navigation service and the async command factory so that it can run its buttons
 * and close itself.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Core.Container;
using Mobile.Domain.Time;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Commands.Async;
using Mobile.ViewModels.Commands.Async.Factories;
using Mobile.ViewModels.Commands.CommandViewModel;
using Mobile.ViewModels.Dialogs.Base;
using Mobile.ViewModels.Dialogs.ChartGoToDateTime;
using Mobile.ViewModels.Dialogs.ShowActionsDialogViewModel;
using Mobile.ViewModels.Dialogs.SingleChoiceItemsDialog;
using Mobile.ViewModels.Dialogs.TextInputDialog;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Services.Dialogs
{
	/// <summary>
	/// Shows each dialog by pushing its view model on the navigation stack, where the platform shows
	/// the matching dialog view, and answers through the view model's result. Confirmations answer
	/// with the button pressed; a dialog closed without an answer (DialogButton.Close, or disposed by
	/// navigation) gives an unsuccessful result.
	/// </summary>
	[Export(InstanceKind.Singleton, typeof(IDialogService))]
	public class DialogService : IDialogService
	{
		private readonly IAsyncMobileRelayCommandFactory _asyncMobileRelayCommandFactory;
		private readonly ILocalTimeService _localTimeService;
		private readonly INavigationService _navigationService;

		public DialogService(INavigationService navigationService,
			IAsyncMobileRelayCommandFactory asyncMobileRelayCommandFactory,
			ILocalTimeService localTimeService)
		{
			_navigationService = navigationService;
			_asyncMobileRelayCommandFactory = asyncMobileRelayCommandFactory;
			_localTimeService = localTimeService;
		}

		public Task ShowMessageBoxAsync(string title, string message, string buttonText)
		{
			// There is only one button and the button pressed is ignored; the returned task ends
			// when the dialog closes.
			return ShowModelessAsync(title, message, buttonText, null);
		}

		public async Task<DialogResult<bool>> ShowConfirmationAsync(string title, string message, string positiveButtonText, string negativeButtonText)
		{
			// The modeless fragment dialog is used here: Positive becomes true, Negative becomes
			// false, and any other button becomes Cancel.
			return ToBoolResult(await ShowModelessAsync(title, message, positiveButtonText, negativeButtonText));
		}

		public async Task<DialogResult<bool>> ShowModalConfirmationAsync(string title, string message, string positiveButtonText, string negativeButtonText = null)
		{
			// The modal variant, without the navigation lock.
			return ToBoolResult(await ShowModalAsync(title, message, positiveButtonText, negativeButtonText, false));
		}

		public async Task<DialogResult<bool>> ShowModalConfirmationWithNavigationLockAsync(string title, string message, string positiveButtonText, string negativeButtonText)
		{
			// Passes true for navigationLockedButCommandsShouldWork; otherwise it behaves the same
			// as ShowModalConfirmationAsync.
			return ToBoolResult(await ShowModalAsync(title, message, positiveButtonText, negativeButtonText, true));
		}

		/// <summary>
		/// Yes answers OK, no Cancel, and "Don't ask again" DoNotAskAgain.
		/// </summary>
		public async Task<DialogResult<DialogButton>> ShowModalConfirmationWithDoNotAskAsync(string title, string message)
		{
			// Each TaskCompletionSource runs continuations asynchronously, so the caller's
			// continuation does not run inside the button command that sets the result.
			var completion = new TaskCompletionSource<DialogButton>(TaskCreationOptions.RunContinuationsAsynchronously);
			_navigationService.Push(new ModalConfirmationWithDoNotAskDialogViewModel(completion, title, message,
				_navigationService, _asyncMobileRelayCommandFactory));
			var button = await completion.Task;

			// Only Close becomes Cancel; every other button value comes back as a success carrying
			// that button.
			return button is DialogButton.Close ? DialogResult.Cancel<DialogButton>() : DialogResult.Success(button);
		}

		public async Task<DialogResult<DialogButton>> ShowDialogAsync(string title, string message, string positiveButtonText, string negativeButtonText = null)
		{
			var button = await ShowModelessAsync(title, message, positiveButtonText, negativeButtonText);

			// Unlike ShowConfirmationAsync, this keeps the button itself: Negative is a success
			// carrying Negative, not false, while Close or any other value becomes Cancel.
			return button is DialogButton.Positive or DialogButton.Negative
				? DialogResult.Success(button)
				: DialogResult.Cancel<DialogButton>();
		}

		public Task<DialogResult<string>> ShowTextInputDialogAsync(InputDialogOptions options)
		{
			return Show(new TextInputDialogViewModel(options, _navigationService, _asyncMobileRelayCommandFactory));
		}

		public Task<DialogResult<T>> ShowSingleChoiceItemsDialogAsync<T>(string title, IReadOnlyList<T> items, T selectedItem, Func<T, string> itemToText, string analyticScreenId)
		{
			return Show(new SingleChoiceItemsDialogViewModel<T>(title, items, selectedItem, itemToText, analyticScreenId,
				_navigationService, _asyncMobileRelayCommandFactory));
		}

		public Task<DialogResult<DateTime>> ShowChartGoToDateTimeDialogAsync()
		{
			// The dialog starts from the local current time, taken at the moment it is opened.
			return Show(new ChartGoToDateTimeDialogViewModel(_localTimeService.LocalNow, _navigationService, _asyncMobileRelayCommandFactory));
		}

		public Task ShowActionsDialogAsync(string title, IReadOnlyList<ICommandViewModel> actions, string analyticScreenId)
		{
			return Show(new ActionsDialogViewModel(title, actions, analyticScreenId, _navigationService, _asyncMobileRelayCommandFactory));
		}

		/// <summary>
		/// Pushes the dialog and returns its result task without awaiting it.
		/// </summary>
		private Task<DialogResult<TResult>> Show<TResult>(DialogWithResultViewModelBase<TResult> viewModel)
		{
			_navigationService.Push(viewModel);

			return viewModel.Result;
		}

		private Task<DialogButton> ShowModelessAsync(string title, string message, string positiveButtonText, string negativeButtonText)
		{
			// Modeless dialogs use the fragment view model, which takes no lock flag.
			var completion = new TaskCompletionSource<DialogButton>(TaskCreationOptions.RunContinuationsAsynchronously);
			_navigationService.Push(new ModelessConfirmationDialogFragmentViewModel(completion, title, message,
				positiveButtonText, negativeButtonText, _navigationService, _asyncMobileRelayCommandFactory));

			return completion.Task;
		}

		private Task<DialogButton> ShowModalAsync(string title, string message, string positiveButtonText, string negativeButtonText,
			bool navigationLockedButCommandsShouldWork)
		{
			var completion = new TaskCompletionSource<DialogButton>(TaskCreationOptions.RunContinuationsAsynchronously);
			_navigationService.Push(new ModalConfirmationDialogFragmentViewModel(completion, title, message,
				positiveButtonText, negativeButtonText, _navigationService, _asyncMobileRelayCommandFactory,
				navigationLockedButCommandsShouldWork));

			return completion.Task;
		}

		/// <summary>
		/// The single mapping shared by all the bool confirmations: pressing the negative button is
		/// a successful answer of false, which is distinct from closing the dialog without an
		/// answer.
		/// </summary>
		private static DialogResult<bool> ToBoolResult(DialogButton button) =>
			button switch
			{
				DialogButton.Positive => DialogResult.Success(true),
				DialogButton.Negative => DialogResult.Success(false),
				_ => DialogResult.Cancel<bool>()
			};
	}
}
