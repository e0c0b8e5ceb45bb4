using System.Collections.Generic;
using Mobile.ViewModels.Dialogs.Base;

namespace Mobile.ViewModels.Dialogs.CheckBoxesDialog
{
	/// <summary>
	/// A list of check boxes; the view ticks and unticks the items, then runs SubmitCommand (OK) or CancelCommand.
	/// </summary>
	public interface ICheckBoxesDialogViewModel : ISimpleDialogViewModel
	{
		IReadOnlyList<ICheckBoxItemViewModel> Items { get; }
	}
}
