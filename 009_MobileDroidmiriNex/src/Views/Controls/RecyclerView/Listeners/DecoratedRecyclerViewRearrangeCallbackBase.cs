using System;
using Android.Runtime;
using AndroidX.RecyclerView.Widget;

namespace Mobile.Droid.miriNex.Views.Controls.RecyclerView.Listeners
{
	/// <summary>
	/// Drag-to-reorder for the items of a decorated recycler view (its header and footer stay in
	/// place): each step of a drag moves the row on screen, and when the row is dropped ReallyMoved
	/// gets the item's first and last index among the items, once per drag.
	/// </summary>
	public abstract class DecoratedRecyclerViewRearrangeCallbackBase : ItemTouchHelper.Callback
	{
		private int _dragFromPosition = AndroidX.RecyclerView.Widget.RecyclerView.NoPosition;
		private int _dragToPosition = AndroidX.RecyclerView.Widget.RecyclerView.NoPosition;
		private bool _isDragging;

		protected DecoratedRecyclerViewRearrangeCallbackBase()
		{
		}

		protected DecoratedRecyclerViewRearrangeCallbackBase(IntPtr javaReference, JniHandleOwnership transfer)
			: base(javaReference, transfer)
		{
		}

		/// <summary>
		/// Rows are started by their drag handles, not by a long press.
		/// </summary>
		public override bool IsLongPressDragEnabled => false;

		public override bool IsItemViewSwipeEnabled => false;

		/// <summary>
		/// The adapter position where the current drag started; -1 when no drag runs.
		/// </summary>
		protected int DragIndex { get; private set; } = AndroidX.RecyclerView.Widget.RecyclerView.NoPosition;

		/// <summary>
		/// True from the pick-up of a row until its drop.
		/// </summary>
		public bool IsDragging
		{
			get => _isDragging;
			set
			{
				if (_isDragging == value)
					return;

				_isDragging = value;
				IsDraggingChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		public event EventHandler IsDraggingChanged;

		public override void OnSelectedChanged(AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder viewHolder, int actionState)
		{
			base.OnSelectedChanged(viewHolder, actionState);

			if (actionState == ItemTouchHelper.ActionStateDrag && viewHolder != null)
			{
				DragIndex = viewHolder.AbsoluteAdapterPosition;
				IsDragging = true;
			}
		}

		public override int GetMovementFlags(AndroidX.RecyclerView.Widget.RecyclerView recyclerView, AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder viewHolder)
		{
			var adapter = (recyclerView as DecoratedRecyclerViewBase)?.Adapter;
			var position = viewHolder.AbsoluteAdapterPosition;

			if (adapter == null || adapter.IsHeaderPosition(position) || adapter.IsFooterPosition(position))
				return 0;

			return MakeMovementFlags(ItemTouchHelper.Up | ItemTouchHelper.Down, 0);
		}

		public override bool OnMove(AndroidX.RecyclerView.Widget.RecyclerView recyclerView, AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder viewHolder, AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder target)
		{
			return true;
		}

		public override void OnMoved(AndroidX.RecyclerView.Widget.RecyclerView recyclerView, AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder viewHolder, int fromPos, AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder target, int toPos, int x, int y)
		{
			base.OnMoved(recyclerView, viewHolder, fromPos, target, toPos, x, y);

			if (_dragFromPosition == AndroidX.RecyclerView.Widget.RecyclerView.NoPosition)
				_dragFromPosition = fromPos;

			_dragToPosition = toPos;
			recyclerView.GetAdapter()?.NotifyItemMoved(fromPos, toPos);
		}

		public override void OnSwiped(AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder viewHolder, int direction)
		{
		}

		/// <summary>
		/// The drop: the whole move is reported once, in item indexes (the header is not counted).
		/// </summary>
		public override void ClearView(AndroidX.RecyclerView.Widget.RecyclerView recyclerView, AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder viewHolder)
		{
			base.ClearView(recyclerView, viewHolder);

			var from = _dragFromPosition;
			var to = _dragToPosition;
			_dragFromPosition = AndroidX.RecyclerView.Widget.RecyclerView.NoPosition;
			_dragToPosition = AndroidX.RecyclerView.Widget.RecyclerView.NoPosition;
			DragIndex = AndroidX.RecyclerView.Widget.RecyclerView.NoPosition;
			IsDragging = false;

			if (recyclerView is not DecoratedRecyclerViewBase decoratedRecyclerView || from == to
				|| from == AndroidX.RecyclerView.Widget.RecyclerView.NoPosition)
				return;

			var headerCount = decoratedRecyclerView.Adapter.IsHeaderPosition(0) ? 1 : 0;
			ReallyMoved(decoratedRecyclerView, from - headerCount, to - headerCount);
		}

		protected abstract void ReallyMoved(DecoratedRecyclerViewBase recyclerView, int dragIndex, int dropIndex);
	}
}
