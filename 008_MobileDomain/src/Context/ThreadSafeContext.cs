/*
 * Keeps two copies of one value, one read on the UI thread and one on the main thread. SetValue
 * queues an assignment to each copy on its own dispatcher at highest priority. Each setter raises
 * its change events on that thread, so handlers see only their own thread's copy. The copies can
 * differ until both queued assignments have run.
 */
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Dispatcher;

namespace Mobile.Domain.Context;

public sealed class ThreadSafeContext<T> : IThreadSafeContext<T>
{
    private readonly IMainThreadDispatcher _mainThreadDispatcher;
    private readonly IUIThreadDispatcher _uiThreadDispatcher;

    private T _mainThreadValue;
    private T _uiThreadValue;

    public ThreadSafeContext(T value, IMainThreadDispatcher mainThreadDispatcher, IUIThreadDispatcher uiThreadDispatcher)
    {
        _uiThreadValue = value;
        _mainThreadValue = value;
        _mainThreadDispatcher = mainThreadDispatcher;
        _uiThreadDispatcher = uiThreadDispatcher;
    }

    #region Public methods

    public void SetValue(T value)
    {
        // The dispatch calls are not awaited, so SetValue returns before either copy is updated.
        _uiThreadDispatcher.ExecuteAsync(
            () => UiThreadValue = value,
            nameof(ThreadSafeContext<T>) + ".SetValue " + nameof(UiThreadValue),
            DispatcherPriority.Highest,
            PublicCancellationToken.None);

        _mainThreadDispatcher.ExecuteAsync(
            () => MainThreadValue = value,
            nameof(ThreadSafeContext<T>) + ".SetValue " + nameof(MainThreadValue),
            DispatcherPriority.Highest,
            PublicCancellationToken.None);
    }

    #endregion

    #region IThreadSafeContext implementation

    public T UiThreadValue
    {
        get => _uiThreadValue;
        private set
        {
            // An equal value changes nothing. When the stored value is null the comparison yields
            // null, so any assignment counts as a change and raises the events.
            if (_uiThreadValue?.Equals(value) == true)
            {
                return;
            }

            // The previous value is kept so DidChangeValue handlers receive both old and new;
            // ChangedInUiThread fires first.
            var oldValue = _uiThreadValue;
            _uiThreadValue = value;
            ChangedInUiThread.Raise();
            DidChangeValueInUIThread?.Invoke(oldValue, value);
        }
    }

    public T MainThreadValue
    {
        get => _mainThreadValue;
        private set
        {
            if (_mainThreadValue?.Equals(value) == true)
            {
                return;
            }

            var oldValue = _mainThreadValue;
            _mainThreadValue = value;
            ChangedInMainThread.Raise();
            DidChangeValueInMainThread?.Invoke(oldValue, value);
        }
    }

    public event Action? ChangedInUiThread;
    public event Action? ChangedInMainThread;

    public event DidChangeValueDelegate<T>? DidChangeValueInMainThread;
    public event DidChangeValueDelegate<T>? DidChangeValueInUIThread;

    #endregion
}
