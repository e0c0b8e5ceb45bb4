/*
 * Dialog that shows a title, a description and a hint, and collects free text. It returns the text
 * exactly as it stands when submitted, with no trimming or checking. Navigation and the submit
 * command come from the result base class.
 */
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Commands.Async;
using Mobile.ViewModels.Commands.Async.Factories;
using Mobile.ViewModels.Dialogs.Base;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Dialogs.TextInputDialog
{
	/// <summary>
	/// Shows InputDialogOptions; the input starts with its DefaultInputText.
	/// </summary>
	public sealed class TextInputDialogViewModel : DialogWithResultViewModelBase<string>, ITextInputDialogViewModel
	{
		private string _inputText;

		public TextInputDialogViewModel(InputDialogOptions options, INavigationService navigationService,
			IAsyncMobileRelayCommandFactory asyncMobileRelayCommandFactory)
			: base(navigationService, asyncMobileRelayCommandFactory)
		{
			Title = options.Title;
			Description = options.Description;
			Hint = options.Hint;
			// The field is set directly, so no change notification is raised before any view has
			// bound.
			_inputText = options.DefaultInputText;
		}

		public override string Title { get; }

		public override string AnalyticScreenId => "TextInputDialog";

		public string Description { get; }

		public string Hint { get; }

		public string InputText
		{
			get => _inputText;
			// Raises a change only when the text actually differs.
			set => SetProperty(ref _inputText, value);
		}

		public string OkButtonText => MobileStrings.OK;

		public string CancelButtonText => MobileStrings.Cancel;

		/// <summary>
		/// Returns the current input unchanged, which may still be the default text when nothing
		/// was edited.
		/// </summary>
		protected override string GetResult() => InputText;
	}
}
