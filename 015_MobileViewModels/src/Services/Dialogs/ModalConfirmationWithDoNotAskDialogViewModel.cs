using System.Threading.Tasks;
using Core.Binding.Core;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Commands.Async.Factories;
using Mobile.ViewModels.Dialogs.Base;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Services.Dialogs
{
	/// <summary>
	/// The modal confirmation with yes, no and "don't ask again": yes answers Accept, no Cancel,
	/// "don't ask again" DoNotAskAgain, and a dialog removed unanswered Close.
	/// </summary>
	public sealed class ModalConfirmationWithDoNotAskDialogViewModel : ConfirmationDialogFragmentViewModelBase,
		IModalConfirmationWithDoNotAskDialogViewModel
	{
		public ModalConfirmationWithDoNotAskDialogViewModel(TaskCompletionSource<DialogButton> taskCompletionSource,
			string title, string content, INavigationService navigationService,
			IAsyncMobileRelayCommandFactory asyncMobileRelayCommandFactory)
			: base(taskCompletionSource, title, content, MobileStrings.Yes, MobileStrings.No,
				navigationService, asyncMobileRelayCommandFactory)
		{
			DoNotAskCommand = new MobileRelayCommand(() => Complete(DialogButton.DoNotAskAgain), modelessDialogCommand: true);
		}

		public IMobileCommand DoNotAskCommand { get; }

		public override string AnalyticScreenId => AnalyticScreen.ModalConfirmationWithDoNotAskDialogViewModel;

		public override void Dispose()
		{
			DoNotAskCommand.Dispose();
			base.Dispose();
		}
	}
}
