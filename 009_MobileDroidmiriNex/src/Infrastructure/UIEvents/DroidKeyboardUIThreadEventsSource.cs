using System;
using Android.Views;
using Mobile.Infrastructure.Services;

namespace Mobile.Droid.miriNex.Infrastructure.UIEvents;

/// <summary>
/// Soft keyboard events from the main activity's root view: after each layout pass the root
/// view's height is compared with the window's; when the content is shorter by more than a
/// sixth of the window, the keyboard counts as shown with that difference as its height.
/// The activity hands over its root view with SetViewToObserve once app services are ready.
/// </summary>
public class DroidKeyboardUIThreadEventsSource : IKeyboardUIThreadEventsSource
{
    private const float MinKeyboardHeightFraction = 1f / 6;

    private static event Action<View> ViewToObserveChanged;

    private static WeakReference<View> _observedView = new(null);

    private View _view;
    private bool _isKeyboardShown;

    public DroidKeyboardUIThreadEventsSource()
    {
        ViewToObserveChanged += Observe;
        if (_observedView.TryGetTarget(out var view))
        {
            Observe(view);
        }
    }

    public event Action<float> KeyboardWillShowWithHeight;

    public event Action KeyboardWillHide;

    public static void SetViewToObserve(View view)
    {
        _observedView = new WeakReference<View>(view);
        ViewToObserveChanged?.Invoke(view);
    }

    private void Observe(View view)
    {
        if (ReferenceEquals(_view, view))
        {
            return;
        }

        if (_view?.ViewTreeObserver is { } oldObserver)
        {
            oldObserver.GlobalLayout -= OnGlobalLayout;
        }

        _view = view;
        _isKeyboardShown = false;

        if (_view?.ViewTreeObserver is { } observer)
        {
            observer.GlobalLayout += OnGlobalLayout;
        }
    }

    private void OnGlobalLayout(object sender, EventArgs e)
    {
        View view = _view;
        View rootView = view?.RootView;
        if (rootView is null || rootView.Height <= 0)
        {
            return;
        }

        float keyboardHeight = rootView.Height - view.Height;
        bool isShown = keyboardHeight > rootView.Height * MinKeyboardHeightFraction;
        if (isShown == _isKeyboardShown)
        {
            return;
        }

        _isKeyboardShown = isShown;
        if (isShown)
        {
            KeyboardWillShowWithHeight?.Invoke(keyboardHeight);
        }
        else
        {
            KeyboardWillHide?.Invoke();
        }
    }
}
