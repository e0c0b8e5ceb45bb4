using Mobile.ViewModels.Dialogs.Base;

namespace Mobile.ViewModels.Dialogs.TextInputDialog
{
	/// <summary>
	/// A dialog asking for one line of text. SubmitCommand answers with InputText.
	/// </summary>
	public interface ITextInputDialogViewModel : ISimpleDialogViewModel
	{
		string Description { get; }

		string Hint { get; }

		string InputText { get; set; }

		string OkButtonText { get; }

		string CancelButtonText { get; }
	}
}
