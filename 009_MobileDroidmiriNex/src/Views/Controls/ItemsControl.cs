/*
 * Keeps one child view per item of ItemsSource inside a panel that subclasses create. When the
 * source implements INotifyCollectionChanged, add, insert, remove, move, replace and reset events
 * are mirrored onto the panel. A dictionary maps each view model to its view so that removals and
 * moves can find it. After each change, TopItem is brought to the front and
 * ViewModelsToViewsSynced is raised. All changes are asserted to run on the UI thread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Core.Binding.Attributes;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.TestTools.Performance;

namespace Mobile.Droid.miriNex.Views.Controls;

public abstract class ItemsControl<TViewModel> : FrameLayout
{
	protected ItemsControl(Context context, IAttributeSet attrs) : base(context, attrs)
	{
	}

	/// <summary>
	/// The panel is created on the first ItemsSource assignment and is added as a child of this
	/// FrameLayout.
	/// </summary>
	public ViewGroup ItemsPanel { get; private set; }


	private IEnumerable _itemsSource;

	[SetToNullAfterBinding]
	public IEnumerable ItemsSource
	{
		get => _itemsSource;
		// Every assignment fully rebuilds the views, even when the same collection is set again.
		// The subscription moves from the old collection to the new one.
		set
		{
			ThreadAssert.IsUI();

			if (ItemsPanel == null)
			{
				ItemsPanel = CreateItemsPanel();
				AddView(ItemsPanel);
			}

			if (_itemsSource is INotifyCollectionChanged oldObservableCollection)
			{
				oldObservableCollection.CollectionChanged -= OnCollectionChanged;
			}

			_itemsSource = value;

			if (_itemsSource is INotifyCollectionChanged newObservableCollection)
			{
				newObservableCollection.CollectionChanged += OnCollectionChanged;
			}

			OnReset();
		}
	}

	protected abstract ViewGroup CreateItemsPanel();

	private TViewModel _topItem;

	/// <summary>
	/// Items are compared by reference; setting the same instance again does nothing.
	/// </summary>
	public TViewModel TopItem
	{
		get => _topItem;
		set
		{
			if (ReferenceEquals(_topItem, value))
			{
				return;
			}

			_topItem = value;
			UpdateTopItem();
		}
	}

	private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
	{
		ThreadAssert.IsUI();

		var action = e.Action;
		switch (action)
		{
			case NotifyCollectionChangedAction.Add:
				// A negative starting index means no position was given, so the views are
				// appended; otherwise they are inserted starting at that index.
				if (e.NewStartingIndex < 0)
				{
					AddViews(e.NewItems);
				}
				else if (e.NewStartingIndex >= 0)
				{
					InsertViews(e.NewItems, e.NewStartingIndex);
				}
				break;
			case NotifyCollectionChangedAction.Remove:
			{
				foreach (TViewModel oldItem in e.OldItems)
				{
					RemoveViewByViewModel(oldItem);
				}

				break;
			}

			case NotifyCollectionChangedAction.Reset:
				OnReset();
				break;
			case NotifyCollectionChangedAction.Move:
				// Only the first moved item is handled: its view is removed and re-added at
				// NewStartingIndex.
				Move(e.NewStartingIndex, (TViewModel)e.NewItems[0]);
				break;
			case NotifyCollectionChangedAction.Replace:
				// A Replace is treated as removing every old item's view, then adding the new ones
				// in the same way as an Add.
				foreach (TViewModel oldItem in e.OldItems)
				{
					RemoveViewByViewModel(oldItem);
				}

				if (e.NewStartingIndex < 0)
				{
					AddViews(e.NewItems);
				}
				else
				{
					InsertViews(e.NewItems, e.NewStartingIndex);
				}
				break;
			default:
				throw new ArgumentOutOfRangeException();
		}
	}

	private void Move(int newIndex, TViewModel item)
	{
		var view = _viewModelViewMap[item];

		ItemsPanel?.RemoveView(view);
		ItemsPanel?.AddView(view, newIndex);
	}

	private void AddViews(IEnumerable newItems)
	{
		foreach (TViewModel viewModel in newItems)
		{
			AddViewByViewModel(viewModel);
		}

		BringTopItemToFront();
		RaiseViewModelsToViewsSynced();
	}

	private void InsertViews(IEnumerable newItems, int startIndex)
	{
		foreach (TViewModel viewModel in newItems)
		{
			// The index advances for each item so the order is kept: two items inserted at 3 land
			// at 3 and 4.
			AddViewByViewModel(viewModel, startIndex++);
		}

		BringTopItemToFront();
		RaiseViewModelsToViewsSynced();
	}

	private void RemoveViewByViewModel(TViewModel oldItem)
	{
		// The indexer throws KeyNotFoundException for an item that has no view in the map.
		var view = _viewModelViewMap[oldItem];

		_viewModelViewMap.Remove(oldItem);
		ItemsPanel?.RemoveView(view);
        RaiseViewModelsToViewsSynced();
    }

	private void OnReset()
	{
		Clear();

		if (ItemsSource == null)
		{
			return;
		}

		foreach (TViewModel viewModel in ItemsSource)
		{
			AddViewByViewModel(viewModel);
		}

		BringTopItemToFront();
		RaiseViewModelsToViewsSynced();
	}

	private void BringTopItemToFront()
	{
		if (TopItem is not null && ItemsPanel is not null && _viewModelViewMap.TryGetValue(TopItem, out var topItemView))
		{
			ItemsPanel.BringChildToFront(topItemView);
		}
	}

	/// <summary>
	/// Raised after each added or inserted batch and after each reset. It is also raised once per
	/// removed item, so removing three items raises it three times.
	/// </summary>
	public event Action ViewModelsToViewsSynced;

	private void RaiseViewModelsToViewsSynced()
	{
		ViewModelsToViewsSynced.Raise();

		// When test tools are turned on, a performance mark is logged at each sync.
		if (DroidBuildConfiguration.Instance.ShowTestTools)
		{
			_logger.Info(PerformanceLogMark.CustomViewLoaded);
		}
	}

	private void Clear()
	{
		_viewModelViewMap.Clear();
		ItemsPanel?.RemoveAllViewsInLayout();
	}

	/// <summary>
	/// Keys use the view model type's default equality, so a source holding two equal items makes
	/// Add throw ArgumentException.
	/// </summary>
	private readonly Dictionary<TViewModel, View> _viewModelViewMap = new();

	private void AddViewByViewModel(TViewModel viewModel, int? index = null)
	{
		var view = CreateViewByViewModel(viewModel);
		_viewModelViewMap.Add(viewModel, view);

		if (index == null)
		{
			ItemsPanel?.AddView(view);
		}
		else
		{
			ItemsPanel?.AddView(view, index.Value);
		}
	}

	protected abstract View CreateViewByViewModel(TViewModel viewModel);

	private void UpdateTopItem()
	{
		if (_itemsSource is null || ItemsPanel is null)
		{
			return;
		}

		// Every other view is brought forward first and the top item last, which leaves it
		// frontmost.
		foreach (var view in _viewModelViewMap.Where(pair => !ReferenceEquals(pair.Key, TopItem)))
		{
			ItemsPanel.BringChildToFront(view.Value);
		}

		if (TopItem is null)
			return;

		_viewModelViewMap.TryGetValue(TopItem, out var topItemView);

		if (topItemView is not null)
		{
			ItemsPanel.BringChildToFront(topItemView);
		}
	}

	private static readonly ILogger _logger = LoggerFactory.GetClassLogger("ItemsControl");

	/// <summary>
	/// Unsubscribing from the collection happens only on explicit disposal, not during
	/// finalization.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		base.Dispose(disposing);

		if (!disposing)
		{
			return;
		}

		if (_itemsSource is INotifyCollectionChanged observableCollection)
		{
			observableCollection.CollectionChanged -= OnCollectionChanged;
		}
	}
}
