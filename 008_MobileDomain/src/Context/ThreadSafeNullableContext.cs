/*
 * Same two-copy scheme as ThreadSafeContext, but for reference types. SetValue hands each
 * assignment to its thread's dispatcher through TryExecuteSyncOrSchedule. Each copy raises only a
 * plain change event on its own thread, with no old or new value passed. Equal values, including
 * null over null, leave the copy unchanged and raise nothing.
 */
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Dispatcher;

namespace Mobile.Domain.Context;

public sealed class ThreadSafeNullableContext<T> : IThreadSafeNullableContext<T>
    where T : class
{
    private readonly IMainThreadDispatcher _mainThreadDispatcher;
    private readonly IUIThreadDispatcher _uiThreadDispatcher;

    private T _mainThreadValue;
    private T _uiThreadValue;

    public ThreadSafeNullableContext(T value, IMainThreadDispatcher mainThreadDispatcher, IUIThreadDispatcher uiThreadDispatcher)
    {
        _uiThreadValue = value;
        _mainThreadValue = value;
        _mainThreadDispatcher = mainThreadDispatcher;
        _uiThreadDispatcher = uiThreadDispatcher;
    }

    #region Public methods

    public void SetValue(T value)
    {
        // The UI copy is submitted before the main copy, with no cancellation.
        _uiThreadDispatcher.TryExecuteSyncOrSchedule(
            () => UiThreadValue = value,
            $"{nameof(ThreadSafeNullableContext<T>)} {nameof(SetValue)} for {nameof(UiThreadValue)}",
            PublicCancellationToken.None
        );

        _mainThreadDispatcher.TryExecuteSyncOrSchedule(
            () => MainThreadValue = value,
            $"{nameof(ThreadSafeNullableContext<T>)} {nameof(SetValue)} for {nameof(MainThreadValue)}",
            PublicCancellationToken.None
        );
    }

    #endregion

    #region IThreadSafeNullableContext implementation

    public T UiThreadValue
    {
        get => _uiThreadValue;
        private set
        {
            // Stored null with incoming null returns early. Stored null with a non-null value
            // fails both tests, so the value is assigned and the event fires. A non-null stored
            // value defers to its Equals.
            if ((_uiThreadValue == null && value == null) || (_uiThreadValue?.Equals(value) ?? false))
            {
                return;
            }

            _uiThreadValue = value;
            ChangedInUiThread.Raise();
        }
    }

    public T MainThreadValue
    {
        get => _mainThreadValue;
        private set
        {
            if ((_mainThreadValue == null && value == null) || (_mainThreadValue?.Equals(value) ?? false))
            {
                return;
            }

            _mainThreadValue = value;
            ChangedInMainThread.Raise();
        }
    }

    public event Action? ChangedInUiThread;
    public event Action? ChangedInMainThread;

    #endregion
}
