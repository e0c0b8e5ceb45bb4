using System.Collections.Generic;
using Mobile.ViewModels.Commands.Async.Factories;
using Mobile.ViewModels.Dialogs.Base;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Dialogs.CheckBoxesDialog
{
	/// <summary>
	/// Shows the items as check boxes; OK answers with success, so the caller reads the items' check states.
	/// </summary>
	public sealed class CheckBoxesDialogViewModel : DialogWithResultViewModelBase<bool>, ICheckBoxesDialogViewModel
	{
		public CheckBoxesDialogViewModel(string title, IReadOnlyList<ICheckBoxItemViewModel> items, string analyticScreenId,
			INavigationService navigationService, IAsyncMobileRelayCommandFactory asyncMobileRelayCommandFactory)
			: base(navigationService, asyncMobileRelayCommandFactory)
		{
			Title = title;
			Items = items;
			AnalyticScreenId = analyticScreenId;
		}

		public override string Title { get; }

		public override string AnalyticScreenId { get; }

		public IReadOnlyList<ICheckBoxItemViewModel> Items { get; }

		protected override bool GetResult() => true;
	}
}
