using System.Collections.Generic;
using Mobile.ViewModels.Dialogs.Base;

namespace Mobile.ViewModels.Dialogs.SingleChoiceItemsDialog
{
	/// <summary>
	/// A list of texts of which one is chosen. The view writes SelectedItemIndex before it runs
	/// SubmitCommand.
	/// </summary>
	public interface ISingleChoiceItemsDialogViewModel : ISimpleDialogViewModel
	{
		IReadOnlyList<string> ItemsToDisplay { get; }

		int SelectedItemIndex { get; set; }
	}
}
