using System.Collections.Generic;
using Mobile.ViewModels.Commands.CommandViewModel;
using Mobile.ViewModels.Dialogs.Base;

namespace Mobile.ViewModels.Dialogs.ShowActionsDialogViewModel
{
	/// <summary>
	/// A list of actions; executing one of Commands runs the action and closes the dialog.
	/// </summary>
	public interface IActionsDialogViewModel : ISimpleDialogViewModel
	{
		IReadOnlyList<ICommandViewModel> Commands { get; }
	}
}
