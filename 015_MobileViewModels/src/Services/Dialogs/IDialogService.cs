using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Mobile.ViewModels.Commands.CommandViewModel;

namespace Mobile.ViewModels.Services.Dialogs
{
	/// <summary>
	/// Platform dialogs. Every task completes when the dialog is closed; a dismissed dialog gives an
	/// unsuccessful result.
	/// </summary>
	public interface IDialogService
	{
		Task ShowMessageBoxAsync(string title, string message, string buttonText);

		/// <summary>
		/// Value is true for the positive button, false for the negative one.
		/// </summary>
		Task<DialogResult<bool>> ShowConfirmationAsync(string title, string text, string confirmButtonText, string cancelButtonText);

		/// <summary>
		/// Like ShowConfirmationAsync, but the dialog cannot be dismissed by tapping outside it.
		/// Without a negative text only the positive button is shown.
		/// </summary>
		Task<DialogResult<bool>> ShowModalConfirmationAsync(string title, string message, string positiveButtonText, string negativeButtonText = null);

		/// <summary>
		/// A modal confirmation during which navigation is locked.
		/// </summary>
		Task<DialogResult<bool>> ShowModalConfirmationWithNavigationLockAsync(string title, string message, string positiveButtonText, string negativeButtonText);

		/// <summary>
		/// A modal confirmation with a "do not ask again" choice; Value is the button pressed.
		/// </summary>
		Task<DialogResult<DialogButton>> ShowModalConfirmationWithDoNotAskAsync(string title, string message);

		/// <summary>
		/// Value is the button pressed. Without a negative text only the positive button is shown.
		/// </summary>
		Task<DialogResult<DialogButton>> ShowDialogAsync(string title, string message, string positiveButtonText, string negativeButtonText = null);

		/// <summary>
		/// Value is the text entered.
		/// </summary>
		Task<DialogResult<string>> ShowTextInputDialogAsync(InputDialogOptions options);

		/// <summary>
		/// Shows the items as a single-choice list with selectedItem checked; Value is the item
		/// chosen.
		/// </summary>
		Task<DialogResult<T>> ShowSingleChoiceItemsDialogAsync<T>(string title, IReadOnlyList<T> items, T selectedItem, Func<T, string> itemToText, string analyticScreenId);

		/// <summary>
		/// Asks for a date and time to scroll the chart to.
		/// </summary>
		Task<DialogResult<DateTime>> ShowChartGoToDateTimeDialogAsync();

		/// <summary>
		/// Shows the actions as a list; choosing one executes its command and closes the dialog.
		/// </summary>
		Task ShowActionsDialogAsync(string title, IReadOnlyList<ICommandViewModel> actions, string analyticScreenId);
	}
}
