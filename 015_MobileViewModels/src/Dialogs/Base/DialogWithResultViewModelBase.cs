using System.Threading.Tasks;
using Mobile.ViewModels.Commands.Async;
using Mobile.ViewModels.Commands.Async.Factories;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Dialogs.Base
{
	/// <summary>
	/// A dialog that answers with a value: SubmitCommand completes Result with the value the dialog
	/// holds, CancelCommand with a cancelled result, and a dialog closed or disposed without an answer
	/// (e.g. by navigation) also ends with a cancelled result. Either command closes the dialog.
	/// </summary>
	public abstract class DialogWithResultViewModelBase<TResult> : DialogViewModelBase, ISimpleDialogViewModel
	{
		private readonly INavigationService _navigationService;
		private readonly TaskCompletionSource<DialogResult<TResult>> _result =
			new(TaskCreationOptions.RunContinuationsAsynchronously);

		protected DialogWithResultViewModelBase(INavigationService navigationService,
			IAsyncMobileRelayCommandFactory asyncMobileRelayCommandFactory)
		{
			_navigationService = navigationService;
			CancelCommand = asyncMobileRelayCommandFactory.Create(OnCancel);
			SubmitCommand = asyncMobileRelayCommandFactory.Create(OnSubmit, CanSubmit);
		}

		public IAsyncMobileRelayCommand CancelCommand { get; }

		public IAsyncMobileRelayCommand SubmitCommand { get; }

		public Task<DialogResult<TResult>> Result => _result.Task;

		protected abstract TResult GetResult();

		protected virtual bool CanSubmit() => true;

		protected void Complete(DialogResult<TResult> result)
		{
			_result.TrySetResult(result);
			_navigationService.TryDisposeAndClose(this);
		}

		private Task OnSubmit()
		{
			Complete(DialogResult.Success(GetResult()));
			return Task.CompletedTask;
		}

		private Task OnCancel()
		{
			Complete(DialogResult.Cancel<TResult>());
			return Task.CompletedTask;
		}

		public override void Dispose()
		{
			_result.TrySetResult(DialogResult.Cancel<TResult>());
			CancelCommand.Dispose();
			SubmitCommand.Dispose();
			base.Dispose();
		}
	}
}
