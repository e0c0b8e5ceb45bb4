/*
 * A vertical stack with one PanelTitleView for each title in ItemsSource. Both replacing the list
 * and any change raised by the collection rebuild the whole stack from scratch, so the views
 * always match the list in order and count.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Core.Binding.Attributes;
using Mobile.ViewModels.Chart.Panels.Title;

namespace Mobile.Droid.miriNex.Views.Chart.Title
{
	/// <summary>
	/// The titles at the top of a panel, one <see cref="PanelTitleView"/> per title, stacked.
	/// </summary>
	[Register("mirinex.PanelTitleListView")]
	public class PanelTitleListView : LinearLayout
	{
		private IReadOnlyList<IPanelTitleViewModel>? _itemsSource;

		public PanelTitleListView(Context context, IAttributeSet? attrs) : base(context, attrs)
		{
			Orientation = Orientation.Vertical;
		}

		[SetToNullAfterBinding]
		public IReadOnlyList<IPanelTitleViewModel>? ItemsSource
		{
			get => _itemsSource;
			set
			{
				// The view detaches from the old collection before it attaches to the new one, so
				// only the list in use can trigger a rebuild.
				if (_itemsSource is INotifyCollectionChanged oldItems)
				{
					oldItems.CollectionChanged -= OnItemsChanged;
				}

				_itemsSource = value;

				if (_itemsSource is INotifyCollectionChanged newItems)
				{
					newItems.CollectionChanged += OnItemsChanged;
				}

				RebuildTitles();
			}
		}

		private void OnItemsChanged(object? sender, NotifyCollectionChangedEventArgs e) => RebuildTitles();

		private void RebuildTitles()
		{
			// Every change, even a single added item, removes all child views and creates new
			// ones. A null list leaves the stack empty.
			RemoveAllViews();
			if (_itemsSource == null)
			{
				return;
			}

			foreach (IPanelTitleViewModel title in _itemsSource)
			{
				AddView(new PanelTitleView(Context!, title));
			}
		}
	}
}
