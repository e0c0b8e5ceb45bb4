using Core.Binding.Core;
using Mobile.ViewModels.Dialogs.Base;

namespace Mobile.ViewModels.Services.Dialogs
{
	/// <summary>
	/// A modal confirmation with yes (submit), no (cancel) and "don't ask again" answers.
	/// </summary>
	public interface IModalConfirmationWithDoNotAskDialogViewModel : ISimpleDialogViewModel
	{
		string Content { get; }

		IMobileCommand DoNotAskCommand { get; }
	}
}
