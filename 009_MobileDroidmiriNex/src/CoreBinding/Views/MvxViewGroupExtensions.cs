/*
 * Keeps a view group's child views in step with its adapter when the bound collection raises
 * change events. Add, remove and same-size replace events are applied by position. Move, reset and
 * replace events that change the count rebuild every child from the adapter.
 */
using System;
using System.Collections.Specialized;
using Android.Views;
using Android.Widget;
using IAdapter = Android.Widget.IAdapter;

namespace Mobile.Droid.miriNex.CoreBinding.Views;

public static class MvxViewGroupExtensions
{
    /// <summary>
    /// The adapter must already reflect the change, because the new views are requested from it at
    /// the new indexes.
    /// </summary>
    public static void UpdateDataSetFromChange<T>(this T viewGroup, object sender, NotifyCollectionChangedEventArgs eventArgs)
        where T : ViewGroup, IMvxWithChangeAdapter
    {
        switch (eventArgs.Action)
        {
            case NotifyCollectionChangedAction.Add:
                // For example, NewStartingIndex 2 with 3 new items inserts the adapter views for
                // positions 2, 3 and 4 at those same child positions.
                viewGroup.Add(viewGroup.Adapter, eventArgs.NewStartingIndex, eventArgs.NewItems.Count);
                break;
            case NotifyCollectionChangedAction.Remove:
                // Views are removed from the old starting index, so the child order must match the
                // collection order before the change.
                viewGroup.Remove(eventArgs.OldStartingIndex, eventArgs.OldItems.Count);
                break;
            case NotifyCollectionChangedAction.Replace:
                // A replace that changes the number of items cannot be applied in place, so the
                // whole group is rebuilt instead.
                if (eventArgs.NewItems.Count != eventArgs.OldItems.Count)
                {
                    viewGroup.Refill(viewGroup.Adapter);
                }
                else
                {
                    viewGroup.Replace(viewGroup.Adapter, eventArgs.NewStartingIndex, eventArgs.NewItems.Count);
                }

                break;
            case NotifyCollectionChangedAction.Move:
            // Move and reset events are not applied by position. The group is rebuilt from the
            // adapter.
            case NotifyCollectionChangedAction.Reset:
                viewGroup.Refill(viewGroup.Adapter);
                break;
            default:
                // Any other action throws.
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Every child is discarded and recreated from the adapter. The count is read once before the
    /// loop.
    /// </summary>
    private static void Refill(this ViewGroup viewGroup, IAdapter adapter)
    {
        viewGroup.RemoveAllViews();

        var count = adapter.Count;
        for (var i = 0; i < count; i++)
        {
            // Passing null as the convertView means no existing view is offered for reuse.
            viewGroup.AddView(adapter.GetView(i, null, viewGroup));
        }
    }

    private static void Add(this ViewGroup viewGroup, IAdapter adapter, int insertionIndex, int count)
    {
        for (var i = 0; i < count; i++)
        {
            // Checked arithmetic throws OverflowException if the index overflows, instead of
            // wrapping to a negative position.
            checked
            {
                viewGroup.AddView(adapter.GetView(insertionIndex + i, null, viewGroup), insertionIndex + i);
            }
        }
    }

    private static void Remove(this ViewGroup viewGroup, int removalIndex, int count)
    {
        viewGroup.RemoveViews(removalIndex, count);
    }

    /// <summary>
    /// For example, startIndex 4 and count 2 removes children 4 and 5, then inserts the adapter
    /// views for 4 and 5 at the same positions.
    /// </summary>
    private static void Replace(this ViewGroup viewGroup, IAdapter adapter, int startIndex, int count)
    {
        viewGroup.RemoveViews(startIndex, count);
        
        for (var i = 0; i < count; i++)
        {
            checked
            {
                viewGroup.AddView(adapter.GetView(startIndex + i, null, viewGroup), startIndex + i);
            }
        }
    }
}
