// Stand-in for the Android platform: only the members this app calls, with plain behaviour.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace AndroidX.RecyclerView.Widget
{
	/// <summary>
	/// A list of an adapter's items: every item has a view holder (made and bound by the adapter) that the layout manager
	/// lays out; notifications from the adapter update the holders.
	/// </summary>
	[Register("androidx/recyclerview/widget/RecyclerView")]
	public class RecyclerView : ViewGroup
	{
		public const int ScrollStateIdle = 0;
		public const int ScrollStateDragging = 1;
		public const int ScrollStateSettling = 2;
		public const int Horizontal = 0;
		public const int Vertical = 1;
		public const int NoPosition = -1;

		private Adapter _adapter;
		private LayoutManager _layoutManager;
		private readonly List<ViewHolder> _holders = new List<ViewHolder>();
		private readonly List<OnScrollListener> _scrollListeners = new List<OnScrollListener>();
		private readonly List<ItemDecoration> _decorations = new List<ItemDecoration>();
		private readonly AdapterObserver _observer;
		private bool _passing, _changedInPass;

		public RecyclerView(Context context) : this(context, null) { }
		public RecyclerView(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }
		public RecyclerView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { _observer = new AdapterObserver(this); }
		protected RecyclerView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { _observer = new AdapterObserver(this); }

		public Adapter GetAdapter() => _adapter;
		public LayoutManager GetLayoutManager() => _layoutManager;
		public int ScrollState { get; private set; } = ScrollStateIdle;
		private int? _touchSlop;
		/// <summary>The distance a touch moves before it counts as a drag (Java's mTouchSlop).</summary>
		public int TouchSlop { get => _touchSlop ??= ViewConfiguration.Get(Context).ScaledTouchSlop; set => _touchSlop = value; }
		public bool HasFixedSize { get; private set; }
		public void SetHasFixedSize(bool hasFixedSize) => HasFixedSize = hasFixedSize;
		public ItemAnimator GetItemAnimator() => _itemAnimator;
		private ItemAnimator _itemAnimator = new DefaultItemAnimator();
		public void SetItemAnimator(ItemAnimator animator) => _itemAnimator = animator;
		public int ItemDecorationCount => _decorations.Count;
		public void AddItemDecoration(ItemDecoration decor) { _decorations.Add(decor); RequestLayout(); }
		public void RemoveItemDecoration(ItemDecoration decor) { _decorations.Remove(decor); RequestLayout(); }
		public void AddOnScrollListener(OnScrollListener listener) => _scrollListeners.Add(listener);
		public void RemoveOnScrollListener(OnScrollListener listener) => _scrollListeners.Remove(listener);
		public void ClearOnScrollListeners() => _scrollListeners.Clear();
		public event EventHandler<ScrollEventArgs> Scroll;
		public event EventHandler<ScrollStateChangedEventArgs> ScrollStateChanged;

		public virtual void SetAdapter(Adapter adapter)
		{
			if (_adapter != null)
			{
				_adapter.UnregisterAdapterDataObserver(_observer);
				_adapter.OnDetachedFromRecyclerView(this);
			}
			Clear();
			_adapter = adapter;
			if (_adapter != null)
			{
				_adapter.RegisterAdapterDataObserver(_observer);
				_adapter.OnAttachedToRecyclerView(this);
				Pass(Rebuild);
			}
		}

		public virtual void SetLayoutManager(LayoutManager layout)
		{
			_layoutManager?.SetRecyclerView(null);
			_layoutManager = layout;
			_layoutManager?.SetRecyclerView(this);
			RequestLayout();
		}

		public ViewHolder FindViewHolderForAdapterPosition(int position) => _holders.FirstOrDefault(h => h.Position == position);
		public ViewHolder FindViewHolderForLayoutPosition(int position) => FindViewHolderForAdapterPosition(position);
		public ViewHolder GetChildViewHolder(View child) => _holders.FirstOrDefault(h => h.ItemView == child);
		public ViewHolder FindContainingViewHolder(View view)
		{
			for (var v = view; v != null; v = v.Parent as View)
			{
				var holder = GetChildViewHolder(v);
				if (holder != null) return holder;
			}
			return null;
		}
		public int GetChildAdapterPosition(View child) => GetChildViewHolder(child)?.Position ?? NoPosition;
		public int GetChildLayoutPosition(View child) => GetChildAdapterPosition(child);

		public virtual void ScrollToPosition(int position)
		{
			var holder = FindViewHolderForAdapterPosition(position);
			if (holder == null) return;
			var vertical = _layoutManager?.CanScrollVertically() ?? true;
			ScrollTo(vertical ? ScrollX : holder.ItemView.Left, vertical ? holder.ItemView.Top : ScrollY);
		}

		/// <summary>
		/// Jumps at once through ScrollToPosition, with no animation, while the library scrolls
		/// smoothly to the item over several frames.
		/// </summary>
		public virtual void SmoothScrollToPosition(int position) => ScrollToPosition(position);
		public virtual void StopScroll() => SetScrollState(ScrollStateIdle);
		/// <summary>
		/// Scrolls at once, with no animation and no settling scroll state, unlike the library,
		/// which animates the scroll.
		/// </summary>
		public virtual void SmoothScrollBy(int dx, int dy) => ScrollBy(dx, dy);

		public override void ScrollTo(int x, int y)
		{
			var contentWidth = _holders.Count == 0 ? 0 : _holders.Max(h => h.ItemView.Right);
			var contentHeight = _holders.Count == 0 ? 0 : _holders.Max(h => h.ItemView.Bottom);
			x = Math.Clamp(x, 0, Math.Max(0, contentWidth + PaddingRight - Width));
			y = Math.Clamp(y, 0, Math.Max(0, contentHeight + PaddingBottom - Height));
			var dx = x - ScrollX;
			var dy = y - ScrollY;
			if (dx == 0 && dy == 0) return;
			base.ScrollTo(x, y);
			foreach (var l in _scrollListeners.ToList()) l.OnScrolled(this, dx, dy);
			Scroll?.Invoke(this, new ScrollEventArgs(this, dx, dy));
		}

		internal void SetScrollState(int state)
		{
			if (ScrollState == state) return;
			ScrollState = state;
			foreach (var l in _scrollListeners.ToList()) l.OnScrollStateChanged(this, state);
			ScrollStateChanged?.Invoke(this, new ScrollStateChangedEventArgs(this, state));
		}

		public int ComputeVerticalScrollOffset() => ScrollY;
		public int ComputeHorizontalScrollOffset() => ScrollX;
		public int ComputeVerticalScrollRange() => _holders.Count == 0 ? 0 : _holders.Max(h => h.ItemView.Bottom) + PaddingBottom;
		public int ComputeVerticalScrollExtent() => Height;
		public override bool CanScrollVertically(int direction) => (_layoutManager?.CanScrollVertically() ?? true) && (direction < 0 ? ScrollY > 0 : ScrollY + Height < ComputeVerticalScrollRange());
		public override bool CanScrollHorizontally(int direction) => (_layoutManager?.CanScrollHorizontally() ?? false) && (direction < 0 ? ScrollX > 0 : ScrollX + Width < (_holders.Count == 0 ? 0 : _holders.Max(h => h.ItemView.Right)));

		internal IReadOnlyList<ViewHolder> Holders => _holders;

		private void Clear()
		{
			foreach (var holder in _holders.ToList()) Recycle(holder);
			_holders.Clear();
			RemoveAllViews();
		}

		private void Recycle(ViewHolder holder)
		{
			if (holder.ItemView.Parent == this) _adapter?.OnViewDetachedFromWindow(holder);
			_adapter?.OnViewRecycled(holder);
			if (holder.ItemView.Parent == this) RemoveView(holder.ItemView);
			holder.Position = NoPosition;
		}

		private ViewHolder Create(int position)
		{
			var type = _adapter.GetItemViewType(position);
			var holder = _adapter.OnCreateViewHolder(this, type);
			holder.ItemViewType = type;
			holder.Owner = this;
			return holder;
		}

		private void Bind(ViewHolder holder, int position)
		{
			holder.Position = position;
			holder.ItemId = _adapter.HasStableIds ? _adapter.GetItemId(position) : NoPosition;
			_adapter.OnBindViewHolder(holder, position);
		}

		// As on a device, a change that the adapter tells of during a pass over the rows (from a row's binding, or from the
		// app's main thread while the UI thread binds) is applied after that pass: the list is then built again.
		private void Pass(Action change)
		{
			lock (_holders) if (_passing) { _changedInPass = true; return; } else _passing = true;
			var again = false;
			try { change(); }
			finally { lock (_holders) { _passing = false; again = _changedInPass; _changedInPass = false; } }
			if (again) Pass(OnDataSetChanged);
		}

		private void Rebuild()
		{
			Clear();
			// Every item of the adapter gets a created, bound and attached holder here, off screen
			// or not, and holders are never kept for reuse; the library creates and binds holders
			// only for the items its layout manager shows, and recycles the rest.
			for (var i = 0; i < _adapter.ItemCount; i++) Insert(i);
			RequestLayout();
		}

		private void Insert(int position)
		{
			var holder = Create(position);
			_holders.Insert(position, holder);
			AddView(holder.ItemView, position);
			Bind(holder, position);
			// As on a device, the adapter hears of each item view that the list adds (and, in Recycle, removes).
			_adapter.OnViewAttachedToWindow(holder);
		}

		internal void OnItemRangeInserted(int start, int count)
		{
			for (var i = 0; i < count; i++) Insert(start + i);
			for (var i = start + count; i < _holders.Count; i++) _holders[i].Position = i;
			RequestLayout();
		}

		internal void OnItemRangeRemoved(int start, int count)
		{
			for (var i = 0; i < count && start < _holders.Count; i++)
			{
				Recycle(_holders[start]);
				_holders.RemoveAt(start);
			}
			for (var i = start; i < _holders.Count; i++) _holders[i].Position = i;
			RequestLayout();
		}

		internal void OnItemRangeChanged(int start, int count)
		{
			for (var i = start; i < start + count && i < _holders.Count; i++)
			{
				var holder = _holders[i];
				if (_adapter.GetItemViewType(i) != holder.ItemViewType)
				{
					Recycle(holder);
					_holders.RemoveAt(i);
					Insert(i);
				}
				else Bind(holder, i);
			}
			RequestLayout();
		}

		internal void OnItemMoved(int from, int to)
		{
			var holder = _holders[from];
			_holders.RemoveAt(from);
			_holders.Insert(to, holder);
			RemoveView(holder.ItemView);
			AddView(holder.ItemView, to);
			for (var i = 0; i < _holders.Count; i++) _holders[i].Position = i;
			RequestLayout();
		}

		internal void OnDataSetChanged()
		{
			if (_adapter == null) return;
			Rebuild();
		}

		protected override void OnMeasure(int widthSpec, int heightSpec)
		{
			if (_layoutManager == null)
			{
				base.OnMeasure(widthSpec, heightSpec);
				return;
			}
			var (w, h) = _layoutManager.MeasureChildren(widthSpec, heightSpec);
			SetMeasuredDimension(ResolveSize(Math.Max(w + PaddingLeft + PaddingRight, SuggestedMinimumWidth), widthSpec),
				ResolveSize(Math.Max(h + PaddingTop + PaddingBottom, SuggestedMinimumHeight), heightSpec));
		}

		protected override void OnLayout(bool changed, int l, int t, int r, int b)
		{
			if (_layoutManager == null || _adapter == null) return;
			_layoutManager.OnLayoutChildren(new Recycler(this), new State(_adapter.ItemCount));
		}

		protected override void DispatchDraw(Canvas c)
		{
			foreach (var d in _decorations) d.OnDraw(c, this, new State(_adapter?.ItemCount ?? 0));
			base.DispatchDraw(c);
			foreach (var d in _decorations) d.OnDrawOver(c, this, new State(_adapter?.ItemCount ?? 0));
		}

		internal Rect DecorationInsets(View child)
		{
			var total = new Rect();
			foreach (var d in _decorations)
			{
				var r = new Rect();
				d.GetItemOffsets(r, child, this, new State(_adapter?.ItemCount ?? 0));
				total.Set(total.Left + r.Left, total.Top + r.Top, total.Right + r.Right, total.Bottom + r.Bottom);
			}
			return total;
		}

		private sealed class AdapterObserver : AdapterDataObserver
		{
			private readonly RecyclerView _owner;
			public AdapterObserver(RecyclerView owner) { _owner = owner; }
			public override void OnChanged() => _owner.Pass(_owner.OnDataSetChanged);
			public override void OnItemRangeChanged(int positionStart, int itemCount) => _owner.Pass(() => _owner.OnItemRangeChanged(positionStart, itemCount));
			public override void OnItemRangeInserted(int positionStart, int itemCount) => _owner.Pass(() => _owner.OnItemRangeInserted(positionStart, itemCount));
			public override void OnItemRangeRemoved(int positionStart, int itemCount) => _owner.Pass(() => _owner.OnItemRangeRemoved(positionStart, itemCount));
			public override void OnItemRangeMoved(int fromPosition, int toPosition, int itemCount) => _owner.Pass(() => _owner.OnItemMoved(fromPosition, toPosition));
		}

		public class ScrollEventArgs : EventArgs
		{
			public ScrollEventArgs(RecyclerView recyclerView, int dx, int dy) { RecyclerView = recyclerView; Dx = dx; Dy = dy; }
			public RecyclerView RecyclerView { get; }
			public int Dx { get; }
			public int Dy { get; }
		}

		public class ScrollStateChangedEventArgs : EventArgs
		{
			public ScrollStateChangedEventArgs(RecyclerView recyclerView, int newState) { RecyclerView = recyclerView; NewState = newState; }
			public RecyclerView RecyclerView { get; }
			public int NewState { get; }
		}

		public abstract class AdapterDataObserver : Java.Lang.Object
		{
			public virtual void OnChanged() { }
			public virtual void OnItemRangeChanged(int positionStart, int itemCount) { }
			public virtual void OnItemRangeInserted(int positionStart, int itemCount) { }
			public virtual void OnItemRangeRemoved(int positionStart, int itemCount) { }
			public virtual void OnItemRangeMoved(int fromPosition, int toPosition, int itemCount) { }
		}

		/// <summary>Makes and binds view holders and tells its observers of changes.</summary>
		public abstract class Adapter : Java.Lang.Object
		{
			private readonly List<AdapterDataObserver> _observers = new List<AdapterDataObserver>();

			protected Adapter() { }
			protected Adapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

			public abstract int ItemCount { get; }
			public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);
			public abstract void OnBindViewHolder(ViewHolder holder, int position);
			public virtual void OnBindViewHolder(ViewHolder holder, int position, IList<Java.Lang.Object> payloads) => OnBindViewHolder(holder, position);
			public virtual int GetItemViewType(int position) => 0;
			public virtual long GetItemId(int position) => NoPosition;
			/// <summary>
			/// Can be set at any time here, while the library throws an IllegalStateException if
			/// stable ids are changed after observers are registered.
			/// </summary>
			public bool HasStableIds { get; set; }
			public virtual void OnViewRecycled(Java.Lang.Object holder) { }
			public virtual void OnViewAttachedToWindow(Java.Lang.Object holder) { }
			public virtual void OnViewDetachedFromWindow(Java.Lang.Object holder) { }
			public virtual void OnAttachedToRecyclerView(RecyclerView recyclerView) { }
			public virtual void OnDetachedFromRecyclerView(RecyclerView recyclerView) { }

			public void RegisterAdapterDataObserver(AdapterDataObserver observer) => _observers.Add(observer);
			public void UnregisterAdapterDataObserver(AdapterDataObserver observer) => _observers.Remove(observer);
			public bool HasObservers => _observers.Count > 0;

			public virtual void NotifyDataSetChanged() { foreach (var o in _observers.ToList()) o.OnChanged(); }
			public void NotifyItemChanged(int position) => NotifyItemRangeChanged(position, 1);
			/// <summary>
			/// The payload is dropped: the rebind goes to OnBindViewHolder without payloads, unlike
			/// the library, which passes the payload to the payload overload of OnBindViewHolder.
			/// </summary>
			public void NotifyItemChanged(int position, Java.Lang.Object payload) => NotifyItemRangeChanged(position, 1);
			public void NotifyItemRangeChanged(int positionStart, int itemCount) { foreach (var o in _observers.ToList()) o.OnItemRangeChanged(positionStart, itemCount); }
			public void NotifyItemInserted(int position) => NotifyItemRangeInserted(position, 1);
			public void NotifyItemRangeInserted(int positionStart, int itemCount) { foreach (var o in _observers.ToList()) o.OnItemRangeInserted(positionStart, itemCount); }
			public void NotifyItemRemoved(int position) => NotifyItemRangeRemoved(position, 1);
			public void NotifyItemRangeRemoved(int positionStart, int itemCount) { foreach (var o in _observers.ToList()) o.OnItemRangeRemoved(positionStart, itemCount); }
			public void NotifyItemMoved(int fromPosition, int toPosition) { foreach (var o in _observers.ToList()) o.OnItemRangeMoved(fromPosition, toPosition, 1); }
		}

		/// <summary>An item's view and its position.</summary>
		public abstract class ViewHolder : Java.Lang.Object
		{
			protected ViewHolder(View itemView)
			{
				ItemView = itemView ?? throw new Java.Lang.IllegalArgumentException("itemView may not be null");
			}
			protected ViewHolder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

			public View ItemView { get; }
			internal RecyclerView Owner { get; set; }
			internal int Position { get; set; } = NoPosition;
			public int ItemViewType { get; internal set; }
			public long ItemId { get; internal set; } = NoPosition;
			public int AdapterPosition => Position;
			public int AbsoluteAdapterPosition => Position;
			public int BindingAdapterPosition => Position;
			public int LayoutPosition => Position;
			/// <summary>
			/// Gives the current position in this stub, unlike the library, which gives NoPosition
			/// unless a layout is moving the item.
			/// </summary>
			public int OldPosition => Position;
			public bool IsRecyclable { get; private set; } = true;
			public void SetIsRecyclable(bool recyclable) => IsRecyclable = recyclable;
		}

		public sealed class Recycler : Java.Lang.Object
		{
			private readonly RecyclerView _owner;
			internal Recycler(RecyclerView owner) { _owner = owner; }
			public View GetViewForPosition(int position) => _owner.FindViewHolderForAdapterPosition(position)?.ItemView;
		}

		public class State : Java.Lang.Object
		{
			internal State(int itemCount) { ItemCount = itemCount; }
			public int ItemCount { get; }
			/// <summary>
			/// Always false here, since this stub runs no item animations; the library sets it to
			/// true during the pre-layout pass that predictive animations use.
			/// </summary>
			public bool IsPreLayout => false;
		}

		/// <summary>Measures and places the item views.</summary>
		public abstract class LayoutManager : Java.Lang.Object
		{
			protected LayoutManager() { }
			protected LayoutManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

			internal RecyclerView RecyclerView { get; private set; }
			internal void SetRecyclerView(RecyclerView recyclerView) => RecyclerView = recyclerView;

			public int ChildCount => RecyclerView?.ChildCount ?? 0;
			public View GetChildAt(int index) => RecyclerView?.GetChildAt(index);
			public int ItemCount => RecyclerView?.GetAdapter()?.ItemCount ?? 0;
			public int Width => RecyclerView?.Width ?? 0;
			public int Height => RecyclerView?.Height ?? 0;
			public View FindViewByPosition(int position) => RecyclerView?.FindViewHolderForAdapterPosition(position)?.ItemView;
			public int GetPosition(View view) => RecyclerView?.GetChildAdapterPosition(view) ?? NoPosition;

			public abstract LayoutParams GenerateDefaultLayoutParams();
			public virtual bool CanScrollVertically() => false;
			public virtual bool CanScrollHorizontally() => false;
			public virtual void OnLayoutChildren(Recycler recycler, State state) => LayoutItems();
			public virtual void ScrollToPosition(int position) => RecyclerView?.ScrollToPosition(position);
			public virtual bool IsAutoMeasureEnabled => true;

			internal abstract (int width, int height) MeasureChildren(int widthSpec, int heightSpec);
			internal abstract void LayoutItems();
		}

		public class LayoutParams : ViewGroup.MarginLayoutParams
		{
			public LayoutParams(int width, int height) : base(width, height) { }
			public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
			public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
		}

		public abstract class ItemDecoration : Java.Lang.Object
		{
			public virtual void GetItemOffsets(Rect outRect, View view, RecyclerView parent, State state) => outRect.Set(0, 0, 0, 0);
			public virtual void OnDraw(Canvas c, RecyclerView parent, State state) { }
			public virtual void OnDrawOver(Canvas c, RecyclerView parent, State state) { }
		}

		public abstract class OnScrollListener : Java.Lang.Object
		{
			public virtual void OnScrolled(RecyclerView recyclerView, int dx, int dy) { }
			public virtual void OnScrollStateChanged(RecyclerView recyclerView, int newState) { }
		}

		public abstract class ItemAnimator : Java.Lang.Object
		{
			public long AddDuration { get; set; } = 120;
			public long RemoveDuration { get; set; } = 120;
			public long MoveDuration { get; set; } = 250;
			public long ChangeDuration { get; set; } = 250;
		}
	}

	public class SimpleItemAnimator : RecyclerView.ItemAnimator
	{
		public bool SupportsChangeAnimations { get; set; } = true;
	}

	public class DefaultItemAnimator : SimpleItemAnimator
	{
	}

	/// <summary>Items in a row or a column, in order.</summary>
	public class LinearLayoutManager : RecyclerView.LayoutManager
	{
		public const int Horizontal = 0;
		public const int Vertical = 1;

		public LinearLayoutManager(Context context) : this(context, Vertical, false) { }
		public LinearLayoutManager(Context context, int orientation, bool reverseLayout)
		{
			Orientation = orientation;
			ReverseLayout = reverseLayout;
		}
		protected LinearLayoutManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public int Orientation { get; set; } = Vertical;
		public bool ReverseLayout { get; set; }
		/// <summary>
		/// Stored but never read in layout, so items are still placed from the start; the library
		/// lays out items from the end when it is set.
		/// </summary>
		public bool StackFromEnd { get; set; }

		public override RecyclerView.LayoutParams GenerateDefaultLayoutParams() => Orientation == Vertical
			? new RecyclerView.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent)
			: new RecyclerView.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.MatchParent);

		public override bool CanScrollVertically() => Orientation == Vertical;
		public override bool CanScrollHorizontally() => Orientation == Horizontal;

		public int FindFirstVisibleItemPosition() => Visible().DefaultIfEmpty(RecyclerView.NoPosition).First();
		public int FindLastVisibleItemPosition() => Visible().DefaultIfEmpty(RecyclerView.NoPosition).Last();
		/// <summary>
		/// Same as the first visible position, so a partly visible item counts; the library counts
		/// only an item that is fully inside the list.
		/// </summary>
		public int FindFirstCompletelyVisibleItemPosition() => FindFirstVisibleItemPosition();
		/// <summary>
		/// Same as the last visible position, so a partly visible item counts; the library requires
		/// the item to be fully visible.
		/// </summary>
		public int FindLastCompletelyVisibleItemPosition() => FindLastVisibleItemPosition();

		public void ScrollToPositionWithOffset(int position, int offset)
		{
			var view = FindViewByPosition(position);
			if (view == null || RecyclerView == null) return;
			if (Orientation == Vertical) RecyclerView.ScrollTo(RecyclerView.ScrollX, view.Top - offset);
			else RecyclerView.ScrollTo(view.Left - offset, RecyclerView.ScrollY);
		}

		private IEnumerable<int> Visible()
		{
			if (RecyclerView == null) return Enumerable.Empty<int>();
			var rv = RecyclerView;
			return rv.Holders.Where(h => Orientation == Vertical
					? h.ItemView.Bottom > rv.ScrollY && h.ItemView.Top < rv.ScrollY + rv.Height
					: h.ItemView.Right > rv.ScrollX && h.ItemView.Left < rv.ScrollX + rv.Width)
				.Select(h => h.AbsoluteAdapterPosition).OrderBy(p => p);
		}

		protected virtual int SpanCountForLayout => 1;

		internal override (int width, int height) MeasureChildren(int widthSpec, int heightSpec)
		{
			var rv = RecyclerView;
			int along = 0, across = 0, span = 0, lineAcross = 0, lineAlong = 0;
			var spans = SpanCountForLayout;
			var availableAcross = Orientation == Vertical ? MeasureSpec.GetSize(widthSpec) - rv.PaddingLeft - rv.PaddingRight : MeasureSpec.GetSize(heightSpec) - rv.PaddingTop - rv.PaddingBottom;
			foreach (var holder in rv.Holders)
			{
				var child = holder.ItemView;
				if (child.Visibility == ViewStates.Gone) continue;
				var lp = child.LayoutParameters ?? GenerateDefaultLayoutParams();
				var insets = rv.DecorationInsets(child);
				var acrossSpec = spans > 1 || lp.Width == ViewGroup.LayoutParams.MatchParent && Orientation == Vertical || lp.Height == ViewGroup.LayoutParams.MatchParent && Orientation == Horizontal
					? MeasureSpec.MakeMeasureSpec(Math.Max(0, availableAcross / spans), MeasureSpecMode.Exactly)
					: MeasureSpec.MakeMeasureSpec(Math.Max(0, availableAcross), MeasureSpecMode.AtMost);
				var alongSpec = (Orientation == Vertical ? lp.Height : lp.Width) >= 0
					? MeasureSpec.MakeMeasureSpec(Orientation == Vertical ? lp.Height : lp.Width, MeasureSpecMode.Exactly)
					: MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified);
				if (Orientation == Vertical) child.Measure(acrossSpec, alongSpec);
				else child.Measure(alongSpec, acrossSpec);
				var childAlong = (Orientation == Vertical ? child.MeasuredHeight + insets.Top + insets.Bottom : child.MeasuredWidth + insets.Left + insets.Right);
				var childAcross = (Orientation == Vertical ? child.MeasuredWidth + insets.Left + insets.Right : child.MeasuredHeight + insets.Top + insets.Bottom);
				lineAlong = Math.Max(lineAlong, childAlong);
				lineAcross += childAcross;
				if (++span == spans)
				{
					along += lineAlong;
					across = Math.Max(across, lineAcross);
					span = lineAlong = lineAcross = 0;
				}
			}
			along += lineAlong;
			across = Math.Max(across, lineAcross);
			return Orientation == Vertical ? (across, along) : (along, across);
		}

		internal override void LayoutItems()
		{
			var rv = RecyclerView;
			var position = Orientation == Vertical ? rv.PaddingTop : rv.PaddingLeft;
			var spans = SpanCountForLayout;
			var span = 0;
			var lineAlong = 0;
			var holders = ReverseLayout ? rv.Holders.Reverse().ToList() : rv.Holders.ToList();
			foreach (var holder in holders)
			{
				var child = holder.ItemView;
				if (child.Visibility == ViewStates.Gone) continue;
				var insets = rv.DecorationInsets(child);
				if (Orientation == Vertical)
				{
					var x = rv.PaddingLeft + insets.Left + span * ((rv.Width - rv.PaddingLeft - rv.PaddingRight) / spans);
					var y = position + insets.Top;
					child.Layout(x, y, x + child.MeasuredWidth, y + child.MeasuredHeight);
					lineAlong = Math.Max(lineAlong, child.MeasuredHeight + insets.Top + insets.Bottom);
				}
				else
				{
					var x = position + insets.Left;
					var y = rv.PaddingTop + insets.Top + span * ((rv.Height - rv.PaddingTop - rv.PaddingBottom) / spans);
					child.Layout(x, y, x + child.MeasuredWidth, y + child.MeasuredHeight);
					lineAlong = Math.Max(lineAlong, child.MeasuredWidth + insets.Left + insets.Right);
				}
				if (++span == spans)
				{
					position += lineAlong;
					span = lineAlong = 0;
				}
			}
		}
	}

	public class GridLayoutManager : LinearLayoutManager
	{
		public GridLayoutManager(Context context, int spanCount) : this(context, spanCount, Vertical, false) { }
		public GridLayoutManager(Context context, int spanCount, int orientation, bool reverseLayout) : base(context, orientation, reverseLayout) { SpanCount = spanCount; }

		public int SpanCount { get; set; }
		protected override int SpanCountForLayout => Math.Max(1, SpanCount);
	}

	/// <summary>Drag and swipe of a recycler view's items: the host (or a touch) moves an item with Drag/Swipe, and the callback decides.</summary>
	public class ItemTouchHelper : RecyclerView.ItemDecoration
	{
		public const int Up = 1;
		public const int Down = 2;
		public const int Left = 4;
		public const int Right = 8;
		public const int Start = 16;
		public const int End = 32;
		public const int ActionStateIdle = 0;
		public const int ActionStateSwipe = 1;
		public const int ActionStateDrag = 2;

		private readonly Callback _callback;
		private RecyclerView _recyclerView;
		private RecyclerView.ViewHolder _dragging;

		public ItemTouchHelper(Callback callback) { _callback = callback; }

		public void AttachToRecyclerView(RecyclerView recyclerView)
		{
			_recyclerView?.RemoveItemDecoration(this);
			_recyclerView = recyclerView;
			// Only adds the helper as a decoration; the library also installs touch and long-press
			// handling, which here the host drives through StartDrag, DragTo, Drop and Swipe.
			_recyclerView?.AddItemDecoration(this);
		}

		/// <summary>Starts a drag, if the callback allows drags for this holder.</summary>
		public void StartDrag(RecyclerView.ViewHolder viewHolder)
		{
			if (_recyclerView == null || (Callback.GetDragDirs(_callback.GetMovementFlags(_recyclerView, viewHolder))) == 0) return;
			_dragging = viewHolder;
			_callback.OnSelectedChanged(viewHolder, ActionStateDrag);
		}

		/// <summary>
		/// Does not check the callback's swipe flags, unlike the library, which logs an error and
		/// starts no swipe when swipes are not allowed for the holder.
		/// </summary>
		public void StartSwipe(RecyclerView.ViewHolder viewHolder) => _callback.OnSelectedChanged(viewHolder, ActionStateSwipe);

		/// <summary>Moves the dragged item over the item at targetPosition (asking the callback), one step at a time.</summary>
		public bool DragTo(int targetPosition)
		{
			if (_dragging == null) return false;
			while (_dragging.AbsoluteAdapterPosition != targetPosition)
			{
				var step = _dragging.AbsoluteAdapterPosition < targetPosition ? 1 : -1;
				var target = _recyclerView.FindViewHolderForAdapterPosition(_dragging.AbsoluteAdapterPosition + step);
				if (target == null || !_callback.CanDropOver(_recyclerView, _dragging, target)) return false;
				var from = _dragging.AbsoluteAdapterPosition;
				if (!_callback.OnMove(_recyclerView, _dragging, target)) return false;
				_callback.OnMoved(_recyclerView, _dragging, from, target, target.AbsoluteAdapterPosition, 0, 0);
			}
			return true;
		}

		/// <summary>Ends the drag.</summary>
		public void Drop()
		{
			if (_dragging == null) return;
			var holder = _dragging;
			_dragging = null;
			_callback.OnSelectedChanged(null, ActionStateIdle);
			_callback.ClearView(_recyclerView, holder);
		}

		/// <summary>Swipes an item away in a direction the callback allows.</summary>
		public bool Swipe(RecyclerView.ViewHolder viewHolder, int direction)
		{
			if ((Callback.GetSwipeDirs(_callback.GetMovementFlags(_recyclerView, viewHolder)) & direction) == 0) return false;
			// Calls OnSwiped at once, with no swipe animation, while the library first animates
			// the item out of the list.
			_callback.OnSwiped(viewHolder, direction);
			_callback.ClearView(_recyclerView, viewHolder);
			return true;
		}

		public abstract class Callback : Java.Lang.Object
		{
			protected Callback() { }
			protected Callback(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

			public static int MakeMovementFlags(int dragFlags, int swipeFlags) => MakeFlag(ActionStateIdle, swipeFlags | dragFlags) | MakeFlag(ActionStateSwipe, swipeFlags) | MakeFlag(ActionStateDrag, dragFlags);
			public static int MakeFlag(int actionState, int directions) => directions << (actionState * 8);
			internal static int GetDragDirs(int flags) => (flags >> 16) & 0xFF;
			internal static int GetSwipeDirs(int flags) => (flags >> 8) & 0xFF;

			public abstract int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder);
			public abstract bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target);
			public abstract void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction);
			public virtual bool CanDropOver(RecyclerView recyclerView, RecyclerView.ViewHolder current, RecyclerView.ViewHolder target) => true;
			public virtual void OnMoved(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, int fromPos, RecyclerView.ViewHolder target, int toPos, int x, int y) { }
			public virtual void OnSelectedChanged(RecyclerView.ViewHolder viewHolder, int actionState) { }
			public virtual void ClearView(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder) { }
			public virtual bool IsLongPressDragEnabled => true;
			public virtual bool IsItemViewSwipeEnabled => true;
		}

		public abstract class SimpleCallback : Callback
		{
			private readonly int _dragDirs;
			private readonly int _swipeDirs;

			protected SimpleCallback(int dragDirs, int swipeDirs) { _dragDirs = dragDirs; _swipeDirs = swipeDirs; }

			public virtual int GetDragDirs(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder) => _dragDirs;
			public virtual int GetSwipeDirs(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder) => _swipeDirs;
			public override int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder)
				=> MakeMovementFlags(GetDragDirs(recyclerView, viewHolder), GetSwipeDirs(recyclerView, viewHolder));
		}
	}
}
