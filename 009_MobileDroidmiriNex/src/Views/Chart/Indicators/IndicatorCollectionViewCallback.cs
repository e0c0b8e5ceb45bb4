using System;
using AndroidX.RecyclerView.Widget;
using Core.Tools;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Dispatcher;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView.Listeners;
using Mobile.ViewModels.Chart.IndicatorList;
using Decorated = Mobile.Droid.miriNex.Views.Controls.RecyclerView.DecoratedRecyclerViewBase;

namespace Mobile.Droid.miriNex.Views.Chart.Indicators
{
    /// <summary>
    /// Drop rules for the panel list, which holds group rows and their indicator rows. The code
    /// expects an optional on-chart group at index 0, and a create-new row after the last group.
    /// </summary>
    public class IndicatorCollectionViewCallback : DecoratedRecyclerViewRearrangeCallbackBase
    {
        public IndicatorCollectionViewCallback(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IndicatorCollectionViewCallback"/> class.
        /// </summary>
        public IndicatorCollectionViewCallback() { }

        #region Overrides

        /// <summary>
        /// Checks whether the item being dragged can be dropped over on the item over which it was dragged.
        /// </summary>
        /// <param name="recyclerView">The <see cref="RecyclerView"/> in which the items being rearanged are present.</param>
        /// <param name="current">The <see cref="RecyclerView.ViewHolder"/> of the item which is being dragged.</param>
        /// <param name="target">The <see cref="RecyclerView.ViewHolder"/> of the item over which the item was dragged.</param>
        /// <returns><b>True</b> if the item can be dropped over, <b>false</b> otherwise.</returns>
        public override bool CanDropOver(RecyclerView recyclerView, RecyclerView.ViewHolder current, RecyclerView.ViewHolder target)
        {
            // When DragIndex is negative, the holder's own position is used as the start.
            int currentPosition = DragIndex < 0 ? current.AbsoluteAdapterPosition : DragIndex;
            int targetPosition = target.AbsoluteAdapterPosition;
            DecoratedRecyclerViewAdapter adapter = ((Decorated)recyclerView).Adapter;

            // The item type is read at the holder's live position, not at currentPosition.
            switch (adapter.GetMappedItem(current.AbsoluteAdapterPosition))
            {
                case IIndicatorItemViewModel:
                    {
                        //If we are dropping over out of bounds
                        if (targetPosition >= adapter.ItemCount)
                            return false;

                        // The on-chart group is counted only at index 0. For example, with it
                        // there, onChartItems is 1 and target 0 is refused.
                        int onChartItems = 0;
                        if (adapter.GetMappedItem(0) is IOnChartIndicatorGroupViewModel)
                        {
                            onChartItems++;
                        }

                        //If we are dropping over an onchart item
                        if (targetPosition < onChartItems)
                            return false;

                        break;
                    }

                // A whole group is being dragged.
                case IIndicatorGroupViewModel:
                    {
                        //If we are dropping over ourselves
                        if (targetPosition == DragIndex)
                            return true;

                        // Moving up: x ends on the first group, and any target before it is
                        // refused.
                        if (currentPosition > targetPosition)
                        {
                            int x;
                            for (x = 0; !(adapter.GetMappedItem(x) is IIndicatorGroupViewModel); x++)
                            {
                            }

                            if (targetPosition < x)
                                return false;
                        }
                        else
                        {
                            //Search for the next group
                            int i;

                            // Moving down: reaching the create-new row before another group means
                            // this is the last group, so it cannot move down.
                            for (i = currentPosition + 1; !(adapter.GetMappedItem(i) is IIndicatorGroupViewModel); i++)
                            {
                                if (adapter.GetMappedItem(i) is ICreateNewIndicatorGroupViewModel)
                                    return false;
                            }

                            //If we are dropping over our last possible position
                            if (targetPosition >= adapter.ItemCount - 1)
                                return false;
                        }

                        break;
                    }
            }

            return true;
        }

        /// <summary>
        /// Called whenever the item has been dragged onto another item.
        /// </summary>
        /// <param name="recyclerView">The <see cref="RecyclerView"/> in which the items being rearanged are present.</param>
        /// <param name="viewHolder">The <see cref="RecyclerView.ViewHolder"/> of the item which is being dragged.</param>
        /// <param name="target">The <see cref="RecyclerView.ViewHolder"/> of the item over which the item was dragged.</param>
        /// <returns></returns>
        public override bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target)
        {
            DecoratedRecyclerViewAdapter adapter = ((Decorated)recyclerView).Adapter;

            // Only group moves are checked here. Indicator moves always pass.
            if (adapter.GetMappedItem(viewHolder.AbsoluteAdapterPosition) is IIndicatorGroupViewModel)
            {
                int from = viewHolder.AbsoluteAdapterPosition;
                int to = target.AbsoluteAdapterPosition;
                // Returning to the drag's start position is always accepted.
                if (to == DragIndex)
                    return true;

                if (from > to)
                {
                    // Moving up, a group may only land on another group row.
                    if (!(adapter.GetMappedItem(to) is IIndicatorGroupViewModel))
                    {
                        return false;
                    }

                    if (DragIndex >= 0)
                    {
                        // The scan walks back toward the drag start. If no group lies between the
                        // start and the target, the move is refused. For example, with DragIndex
                        // 2, to 5 and no group at 3 or 4, w reaches 2.
                        int w;
                        for (w = to - 1; w > DragIndex && !(adapter.GetMappedItem(w) is IIndicatorGroupViewModel); w--)
                        {
                        }

                        if (w == DragIndex)
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    int w;
                    // w ends on the next group. The create-new row first means this is the last
                    // group.
                    for (w = from + 1; !(adapter.GetMappedItem(w) is IIndicatorGroupViewModel); w++)
                    {
                        if (adapter.GetMappedItem(w) is ICreateNewIndicatorGroupViewModel)
                            return false;
                    }

                    // The target must be at or past the next group, and must be the last row of a
                    // group. For example, with the next group at 5, indicators at 6 and 7, and a
                    // group at 8: to 7 passes and to 6 is refused.
                    if (w > to || !(adapter.GetMappedItem(to + 1) is IIndicatorGroupViewModel || adapter.GetMappedItem(to + 1) is ICreateNewIndicatorGroupViewModel))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <inheritdoc />
        protected override void ReallyMoved(Decorated recyclerView, int dragIndex, int dropIndex)
        {
            // If the footer's context is not a collection view model, the move is not applied.
            IIndicatorCollectionViewModel? indicatorCollectionViewModel = recyclerView.FooterDataContext as IIndicatorCollectionViewModel;

            // The view model gets the start and final drop index through the main thread
            // dispatcher.
            InfrastructureServices.MainThreadDispatcher.NotNull()
                .ExecuteAsync(() =>
                {
                    indicatorCollectionViewModel?.Move(dragIndex, dropIndex);
                }, nameof(IndicatorCollectionViewCallback) + "." + nameof(ReallyMoved));
        }

        #endregion
    }
}
