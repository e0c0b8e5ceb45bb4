using System;
using System.Collections.Generic;
using System.Linq;
using Mobile.ViewModels.Commands.Async;
using Mobile.ViewModels.Commands.Async.Factories;
using Mobile.ViewModels.Dialogs.Base;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Dialogs.SingleChoiceItemsDialog
{
	/// <summary>
	/// Shows each item through itemToText and answers with the item at SelectedItemIndex. The selected
	/// item given at the start is checked (-1, nothing checked, when it is not among the items);
	/// submitting with nothing checked is not possible.
	/// </summary>
	public sealed class SingleChoiceItemsDialogViewModel<T> : DialogWithResultViewModelBase<T>, ISingleChoiceItemsDialogViewModel
	{
		private readonly IReadOnlyList<T> _items;
		private int _selectedItemIndex;

		public SingleChoiceItemsDialogViewModel(string title, IReadOnlyList<T> items, T selectedItem, Func<T, string> itemToText,
			string analyticScreenId, INavigationService navigationService, IAsyncMobileRelayCommandFactory asyncMobileRelayCommandFactory)
			: base(navigationService, asyncMobileRelayCommandFactory)
		{
			Title = title;
			AnalyticScreenId = analyticScreenId;
			_items = items ?? [];
			ItemsToDisplay = _items.Select(item => itemToText != null ? itemToText(item) : item?.ToString()).ToList();
			_selectedItemIndex = IndexOf(selectedItem);
		}

		public override string Title { get; }

		public override string AnalyticScreenId { get; }

		public IReadOnlyList<string> ItemsToDisplay { get; }

		public int SelectedItemIndex
		{
			get => _selectedItemIndex;
			set
			{
				if (SetProperty(ref _selectedItemIndex, value))
				{
					SubmitCommand.RaiseCanExecuteChanged();
				}
			}
		}

		protected override bool CanSubmit() => _items != null && SelectedItemIndex >= 0 && SelectedItemIndex < _items.Count;

		protected override T GetResult() => _items[SelectedItemIndex];

		private int IndexOf(T item)
		{
			var comparer = EqualityComparer<T>.Default;
			for (var i = 0; i < _items.Count; i++)
			{
				if (comparer.Equals(_items[i], item))
				{
					return i;
				}
			}

			return -1;
		}
	}
}
