/*
 * Holds one view-model value behind a lock and notifies after each real change. Set stores the
 * value under the lock, then releases it and, on the caller's thread, raises the owner's
 * PropertyChanged, the onChanged callback and Changed, in that order.
 */
using System.Runtime.CompilerServices;
using Core.Tools.NotifyPropertyChanged;

namespace Core.Tools.Threading.SafeFields;

internal sealed class ThreadSafeField<T> : IThreadSafeField<T>
{
    private readonly object _sync = new();
    private readonly IViewModel _owner;
    private readonly Action<T> _onChanged;
    private T _value;
    private bool _isDisposed;

    public ThreadSafeField(IViewModel owner, T initialValue, Action<T> onChanged)
    {
        _owner = owner;
        _value = initialValue;
        _onChanged = onChanged;
    }

    public event Action Changed;

    public T Value
    {
        get => Get();
        set => Set(value, null);
    }

    public T Get()
    {
        lock (_sync)
        {
            return _value;
        }
    }

    /// <summary>
    /// When Set is called from a property setter, CallerMemberName supplies that property's name.
    /// The Value setter passes null, so it skips PropertyChanged but still runs both callbacks.
    /// </summary>
    public void Set(T value, [CallerMemberName] string propertyName = null)
    {
        lock (_sync)
        {
            if (_isDisposed || EqualityComparer<T>.Default.Equals(_value, value))
            {
                return;
            }

            _value = value;
        }

        if (!string.IsNullOrEmpty(propertyName))
        {
            _owner?.RaisePropertyChanged(propertyName);
        }

        // The callbacks receive the value this call stored, which another thread may already have
        // replaced.
        _onChanged?.Invoke(value);
        Changed?.Invoke();
    }

    public void Dispose()
    {
        lock (_sync)
        {
            _isDisposed = true;
        }

        Changed = null;
    }
}
