/*
 * Maps adapter positions to rows: an optional header at 0, then the items shifted by HeaderCount,
 * then an optional footer at the last position. Whether a header or footer exists depends only on
 * a non-zero layout id, not on its data context. Items get their view type and layout from the
 * template selector; header and footer use reserved types. Every holder is created with its own
 * binding context. ItemsSource collection changes become offset, fine-grained notifications, and
 * the owner is told after each one.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using Android.Content;
using Android.Views;
using Core.Binding.Extensions;
using Core.Binding.WeakSubscription;
using Mobile.Droid.miriNex.CoreBinding;
using Mobile.Droid.miriNex.CoreBinding.Binding;

namespace Mobile.Droid.miriNex.Views.Controls.RecyclerView
{
	/// <summary>
	/// Recycler adapter over ItemsSource with an optional header row before the items and an
	/// optional footer row after them. Each row's holder gets the item (or the header/footer data
	/// context) as its data context; collection changes of ItemsSource move the rows.
	/// </summary>
	public class DecoratedRecyclerViewAdapter : AndroidX.RecyclerView.Widget.RecyclerView.Adapter
	{
		/// <summary>
		/// Reserved values near int.MinValue, kept apart from 0, the type every item gets when
		/// there is no template selector.
		/// </summary>
		public const int HeaderViewType = int.MinValue + 1;
		public const int FooterViewType = int.MinValue + 2;

		private readonly Context _context;
		private readonly DecoratedRecyclerViewBase _owner;

		private IEnumerable _itemsSource;
		private IDisposable _subscription;
		private IMvxTemplateSelector _itemTemplateSelector;
		private object _headerDataContext;
		private object _footerDataContext;

		public DecoratedRecyclerViewAdapter(Context context, int headerId, int footerId, DecoratedRecyclerViewBase owner)
		{
			_context = context;
			// These ids serve two purposes: they are the layouts inflated for the header and
			// footer, and a value of 0 means there is no header or footer.
			HeaderId = headerId;
			FooterId = footerId;
			_owner = owner;
		}

		public int HeaderId { get; set; }

		public int FooterId { get; set; }

		public Func<View, IAndroidBindingContext, RecyclerViewHolder> ViewHolderCreator { get; set; }

		public Func<View, IAndroidBindingContext, RecyclerViewHolder> HeaderViewHolderCreator { get; set; }

		public Func<View, IAndroidBindingContext, RecyclerViewHolder> FooterViewHolderCreator { get; set; }

		public IMvxTemplateSelector ItemTemplateSelector
		{
			get => _itemTemplateSelector;
			set
			{
				if (ReferenceEquals(_itemTemplateSelector, value))
				{
					return;
				}

				_itemTemplateSelector = value;
				// A new selector may assign different view types, so every row is refreshed.
				NotifyDataSetChanged();
			}
		}

		public IEnumerable ItemsSource
		{
			get => _itemsSource;
			set
			{
				if (ReferenceEquals(_itemsSource, value))
				{
					return;
				}

				// The old subscription is dropped before the swap, so changes to the old
				// collection are no longer forwarded.
				_subscription?.Dispose();
				_subscription = null;
				_itemsSource = value;

				if (_itemsSource is INotifyCollectionChanged observable)
				{
					_subscription = observable.WeakSubscribe(OnItemsSourceCollectionChanged);
				}

				NotifyDataSetChanged();
			}
		}

		public object HeaderDataContext
		{
			get => _headerDataContext;
			set
			{
				_headerDataContext = value;
				// Changing the header or footer data context refreshes the whole list, not just
				// that row.
				NotifyDataSetChanged();
			}
		}

		public object FooterDataContext
		{
			get => _footerDataContext;
			set
			{
				_footerDataContext = value;
				NotifyDataSetChanged();
			}
		}

		private bool HasHeader => HeaderId != 0;

		private bool HasFooter => FooterId != 0;

		private int HeaderCount => HasHeader ? 1 : 0;

		public int ItemsCount => _itemsSource?.GetCount() ?? 0;

		/// <summary>
		/// Example: a header, 3 items and a footer give 5 rows, with the header at 0, the items at
		/// 1 to 3 and the footer at 4.
		/// </summary>
		public override int ItemCount => HeaderCount + ItemsCount + (HasFooter ? 1 : 0);

		public bool IsHeaderPosition(int position) => HasHeader && position == 0;

		/// <summary>
		/// With a header, a footer and no items, ItemCount is 2 and the footer sits at position 1.
		/// </summary>
		public bool IsFooterPosition(int position) => HasFooter && position == ItemCount - 1;

		/// <summary>
		/// What the row at <paramref name="position"/> shows: the header or footer data context, or
		/// the item of ItemsSource; null outside the rows.
		/// </summary>
		public object GetMappedItem(int position)
		{
			if (IsHeaderPosition(position))
			{
				return _headerDataContext;
			}

			if (IsFooterPosition(position))
			{
				return _footerDataContext;
			}

			// Removes the header's offset. With a header, position 3 maps to item 2.
			var itemPosition = position - HeaderCount;
			if (itemPosition < 0 || itemPosition >= ItemsCount)
			{
				return null;
			}

			return _itemsSource.ElementAt(itemPosition);
		}

		public override int GetItemViewType(int position)
		{
			if (IsHeaderPosition(position))
			{
				return HeaderViewType;
			}

			if (IsFooterPosition(position))
			{
				return FooterViewType;
			}

			// Without a selector every item has view type 0.
			return _itemTemplateSelector?.GetItemViewType(GetMappedItem(position)) ?? 0;
		}

		public override AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			// The adapter's own context is used if it has one; otherwise the parent's.
			var bindingContext = new AndroidBindingContext(new SimpleLayoutInflaterHolder(LayoutInflater.From(_context ?? parent.Context)), null);

			int layoutId;
			Func<View, IAndroidBindingContext, RecyclerViewHolder> creator;
			switch (viewType)
			{
				case HeaderViewType:
					layoutId = HeaderId;
					creator = HeaderViewHolderCreator;
					break;
				case FooterViewType:
					layoutId = FooterId;
					creator = FooterViewHolderCreator;
					break;
				default:
					layoutId = _itemTemplateSelector?.GetItemLayoutId(viewType) ?? 0;
					// An extended selector can supply a holder creator per view type; otherwise
					// the shared ViewHolderCreator is used.
					creator = (_itemTemplateSelector as IExtendedTemplateSelector)?.GetViewHolderCreator(viewType) ?? ViewHolderCreator;
					break;
			}

			var itemView = bindingContext.BindingInflate(layoutId, parent, false);
			// A plain RecyclerViewHolder is used when there is no creator or the creator returns
			// null.
			var holder = creator?.Invoke(itemView, bindingContext) ?? new RecyclerViewHolder(itemView, bindingContext);

			return holder;
		}

		public override void OnBindViewHolder(AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder holder, int position)
		{
			if (holder is IBindableViewHolder bindable)
			{
				// Bindings are restored before the new data context is set, so a recycled holder
				// binds to the new row with its bindings already active.
				bindable.RestoreBindings();
			}

			if (holder is IRecyclerViewHolder recyclerViewHolder)
			{
				recyclerViewHolder.DataContext = GetMappedItem(position);
			}
		}

		public override void OnViewAttachedToWindow(Java.Lang.Object holder)
		{
			base.OnViewAttachedToWindow(holder);
			(holder as IRecyclerViewHolder)?.OnAttachedToWindow();
		}

		public override void OnViewDetachedFromWindow(Java.Lang.Object holder)
		{
			(holder as IRecyclerViewHolder)?.OnDetachedFromWindow();
			// The holder is told before the base call on detach and on recycle, the reverse of
			// attach.
			base.OnViewDetachedFromWindow(holder);
		}

		public override void OnViewRecycled(Java.Lang.Object holder)
		{
			(holder as IRecyclerViewHolder)?.OnViewRecycled();
			base.OnViewRecycled(holder);
		}

		private void OnItemsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Indexes in the event count from the first item, so the header row is added. With a
			// header, an item added at 2 gives NotifyItemRangeInserted(3, 1).
			var offset = HeaderCount;
			switch (e.Action)
			{
				case NotifyCollectionChangedAction.Add when e.NewStartingIndex >= 0:
					NotifyItemRangeInserted(e.NewStartingIndex + offset, e.NewItems.Count);
					break;
				case NotifyCollectionChangedAction.Remove when e.OldStartingIndex >= 0:
					NotifyItemRangeRemoved(e.OldStartingIndex + offset, e.OldItems.Count);
					break;
				// Only single-item moves are handled here; larger moves fall through to a full
				// refresh.
				case NotifyCollectionChangedAction.Move when e.OldStartingIndex >= 0 && e.NewItems?.Count == 1:
					NotifyItemMoved(e.OldStartingIndex + offset, e.NewStartingIndex + offset);
					break;
				case NotifyCollectionChangedAction.Replace when e.NewStartingIndex >= 0:
					NotifyItemRangeChanged(e.NewStartingIndex + offset, e.NewItems.Count);
					break;
				// Reset, and any event without a starting index, refreshes everything.
				default:
					NotifyDataSetChanged();
					break;
			}

			// The owner is told after every change, whichever notification was sent.
			_owner?.OnItemsChanged();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Only the subscription is dropped; ItemsSource itself is kept.
				_subscription?.Dispose();
				_subscription = null;
			}

			base.Dispose(disposing);
		}
	}
}
