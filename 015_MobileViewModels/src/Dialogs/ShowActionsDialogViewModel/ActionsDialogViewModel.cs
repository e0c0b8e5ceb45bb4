using System.Collections.Generic;
using System.Linq;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Commands.Async;
using Mobile.ViewModels.Commands.Async.Factories;
using Mobile.ViewModels.Commands.CommandViewModel;
using Mobile.ViewModels.Dialogs.Base;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Dialogs.ShowActionsDialogViewModel
{
	/// <summary>
	/// Wraps each given action in a command that closes the dialog and then executes the action (when
	/// it can execute). Result is true when an action was chosen. The given actions stay owned by the
	/// caller: only the wrapping commands are disposed with the dialog.
	/// </summary>
	public sealed class ActionsDialogViewModel : DialogWithResultViewModelBase<bool>, IActionsDialogViewModel
	{
		private readonly List<CommandViewModel> _commands;

		public ActionsDialogViewModel(string title, IReadOnlyList<ICommandViewModel> actions, string analyticScreenId,
			INavigationService navigationService, IAsyncMobileRelayCommandFactory asyncMobileRelayCommandFactory)
			: base(navigationService, asyncMobileRelayCommandFactory)
		{
			Title = title;
			AnalyticScreenId = analyticScreenId;
			_commands = (actions ?? [])
				.Select(action => new CommandViewModel(action.Title, new MobileRelayCommand(() => Choose(action))))
				.ToList();
		}

		public override string Title { get; }

		public override string AnalyticScreenId { get; }

		public IReadOnlyList<ICommandViewModel> Commands => _commands;

		protected override bool GetResult() => true;

		private void Choose(ICommandViewModel action)
		{
			Complete(DialogResult.Success(true));

			if (action.Command.CanExecute())
			{
				action.Command.Execute();
			}
		}

		public override void Dispose()
		{
			foreach (var command in _commands)
			{
				command.Dispose();
			}

			base.Dispose();
		}
	}
}
