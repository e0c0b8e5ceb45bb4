/*
 * Shows a Material alert dialog that lists the view model's command titles. Tapping an item runs
 * the command at the same position, and cancelling the dialog runs the cancel command.
 */
using Android.App;
using Android.Content;
using Android.OS;
using AndroidX.AppCompat.App;
using Core.Tools.Extensions;
using Google.Android.Material.Dialog;
using Mobile.Droid.miriNex.Views;
using Mobile.ViewModels.Dialogs;
using System.Linq;

namespace Mobile.Droid.miriNex.Infrastructure.Dialogs
{
	public class ActionsDialogFragment : BaseDialogFragment<Mobile.ViewModels.Dialogs.ShowActionsDialogViewModel.IActionsDialogViewModel>
	{
		public override Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			// e.Which is the index of the tapped item in the titles array, and that array follows
			// the order of Commands, so it is used to index Commands directly.
			void ActionClick(object _, DialogClickEventArgs e) => DataContext.Commands[e.Which].Command.Execute();

			return new MaterialAlertDialogBuilder(Activity)
				.SetTitle(base.DataContext.Title)
				.SetItems(DataContext.Commands.NotNull().Select(command => command.Title).ToArray(), ActionClick)
				.SetOnCancelListener(new DialogOnCancelListener(() => DataContext.CancelCommand.Execute()))
				.Create();
		}
	}
}
