/*
 * Tracks whether the soft keyboard is visible and exposes that as a boolean value source owned by
 * the main thread. Keyboard show and hide events arrive on the UI thread, and each handler only
 * forwards the new state to the main thread dispatcher. There, SetIsSoftKeyboardVisible stores the
 * state and calls Invalidate only when it changed. The class is exported under two interfaces that
 * read the same value, and Dispose detaches both event handlers.
 */
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Threading;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.ValueSources;
using Mobile.Infrastructure.Services;
using Mobile.ViewModels.Controls.BalanceLine;
using Mobile.ViewModels.ValueSources;

namespace Mobile.Infrastructure.ValueSources;

[Export(typeof(ISoftKeyboardIsVisibleValueSource), typeof(IKeyboardBasedHideBalanceLineValueSource))]
public class SoftKeyboardIsVisibleValueSource : AbstractValueSource<bool>, ISoftKeyboardIsVisibleValueSource, IKeyboardBasedHideBalanceLineValueSource
{
    private readonly IMainThreadDispatcher _mainThreadDispatcher;
    private bool _isSoftKeyboardVisible;

    private IKeyboardUIThreadEventsSource? _keyboardUIThreadEventsSource;

    /// <summary>
    /// Passing ThreadKind.Main to the base class declares the main thread as the owner of the
    /// value. Subscribing in the constructor means events are observed from creation until Dispose.
    /// </summary>
    public SoftKeyboardIsVisibleValueSource(IKeyboardUIThreadEventsSource keyboardUIThreadEventsSource, IMainThreadDispatcher mainThreadDispatcher) : base(ThreadKind.Main)
    {
        _keyboardUIThreadEventsSource = keyboardUIThreadEventsSource;
        _mainThreadDispatcher = mainThreadDispatcher;
        _keyboardUIThreadEventsSource.KeyboardWillShowWithHeight += OnKeyboardWillShowInUIThread;
        _keyboardUIThreadEventsSource.KeyboardWillHide += OnKeyboardWillHideInUIThread;
    }

    public override bool Value => _isSoftKeyboardVisible;

    private void OnKeyboardWillHideInUIThread()
    {
        ThreadAssert.IsUI();

        // The field is not written here on the UI thread; the update is queued so that every read
        // and write of it happens on the main thread.
        _mainThreadDispatcher.ExecuteAsync(() => SetIsSoftKeyboardVisible(false), $"{nameof(SoftKeyboardIsVisibleValueSource)}.{nameof(OnKeyboardWillHideInUIThread)}",
            DispatcherPriority.Normal, PublicCancellationToken.None);
    }

    private void OnKeyboardWillShowInUIThread(float softKeyboardHeight)
    {
        ThreadAssert.IsUI();

        _mainThreadDispatcher.ExecuteAsync(() => SetIsSoftKeyboardVisible(true), $"{nameof(SoftKeyboardIsVisibleValueSource)}.{nameof(SetIsSoftKeyboardVisible)}",
            DispatcherPriority.Normal, PublicCancellationToken.None);
    }

    private void SetIsSoftKeyboardVisible(bool newValue)
    {
        ThreadAssert.IsMain();

        // Repeated show events while the keyboard is already visible cause no Invalidate, because
        // the value has not changed.
        if (_isSoftKeyboardVisible == newValue)
            return;

        _isSoftKeyboardVisible = newValue;
        Invalidate();
    }

    public void Dispose()
    {
        _keyboardUIThreadEventsSource!.KeyboardWillShowWithHeight -= OnKeyboardWillShowInUIThread;
        _keyboardUIThreadEventsSource.KeyboardWillHide -= OnKeyboardWillHideInUIThread;

        // Clearing the field drops the reference to the event source once both handlers are
        // removed.
        _keyboardUIThreadEventsSource = null;
    }
}
