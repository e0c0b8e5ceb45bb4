using System;
using AndroidX.RecyclerView.Widget;
using Core.Tools.Extensions;
using Mobile.ViewModels.Base;

namespace Mobile.Droid.miriNex.Views;

/// <summary>
/// A full-screen page with a list whose last completely shown row is kept in LastShownItemIndex
/// (bound one way to source), so that the view model can load more rows as the list nears its end.
/// </summary>
public abstract class LastShownItemFullScreenFragment<TViewModel> : BaseFullScreenFragment<TViewModel> where TViewModel : class, INavigatableViewModel
{
    private readonly LastShownItemScrollListener _scrollListener;
    private int _lastShownItemIndex = -1;

    protected LastShownItemFullScreenFragment()
    {
        _scrollListener = new LastShownItemScrollListener(this);
    }

    public int LastShownItemIndex
    {
        get => _lastShownItemIndex;
        set
        {
            if (_lastShownItemIndex == value)
                return;

            _lastShownItemIndex = value;
            LastShownItemIndexChanged.Raise();
        }
    }

    public event EventHandler LastShownItemIndexChanged;

    /// <summary>
    /// The list whose scrolling is followed.
    /// </summary>
    protected abstract RecyclerView ItemsRecyclerView { get; }

    protected override void OnLayoutCreated()
    {
        base.OnLayoutCreated();
        ItemsRecyclerView.AddOnScrollListener(_scrollListener);
    }

    protected override void OnLayoutDestroy()
    {
        ItemsRecyclerView?.RemoveOnScrollListener(_scrollListener);
        base.OnLayoutDestroy();
    }

    private void UpdateLastShownItemIndex(RecyclerView recyclerView)
    {
        if (recyclerView.GetLayoutManager() is LinearLayoutManager layoutManager)
        {
            LastShownItemIndex = layoutManager.FindLastCompletelyVisibleItemPosition();
        }
    }

    private sealed class LastShownItemScrollListener : RecyclerView.OnScrollListener
    {
        private readonly LastShownItemFullScreenFragment<TViewModel> _view;

        public LastShownItemScrollListener(LastShownItemFullScreenFragment<TViewModel> view)
        {
            _view = view;
        }

        public override void OnScrolled(RecyclerView recyclerView, int dx, int dy) => _view.UpdateLastShownItemIndex(recyclerView);
    }
}
