using Core.Tools.NotifyPropertyChanged;

namespace Core.Tools.Threading.SafeFields;

internal sealed class CalculatedField<T> : ICalculatedField<T>
{
    private readonly object _sync = new();
    private readonly IViewModel _owner;
    private readonly string _propertyName;
    private Func<T> _calculate;
    private T _value;
    private bool _calculated;
    private int _calculatingThreadId;

    public CalculatedField(IViewModel owner, string propertyName, Func<T> calculate, T initialValue)
    {
        _owner = owner;
        _propertyName = propertyName;
        _calculate = calculate;
        _value = initialValue;
    }

    public event Action Changed;

    public T Value => Get();

    /// <summary>
    /// The value of the last calculation; the first read calculates it when no Refresh has yet. A read from within that
    /// calculation (a field whose calculation disposes its own previous value) gets the value before it.
    /// </summary>
    public T Get()
    {
        var calculate = _calculate;
        lock (_sync)
        {
            if (_calculated || calculate == null || _calculatingThreadId == Environment.CurrentManagedThreadId)
            {
                return _value;
            }

            _calculatingThreadId = Environment.CurrentManagedThreadId;
        }

        T value;
        try
        {
            value = calculate();
        }
        finally
        {
            lock (_sync) _calculatingThreadId = 0;
        }

        lock (_sync)
        {
            if (!_calculated)
            {
                _value = value;
                _calculated = true;
            }

            return _value;
        }
    }

    public void Refresh()
    {
        var calculate = _calculate;
        if (calculate == null)
        {
            return;
        }

        var newValue = calculate();
        lock (_sync)
        {
            if (_calculate == null || (_calculated && EqualityComparer<T>.Default.Equals(_value, newValue)))
            {
                return;
            }

            _calculated = true;
            _value = newValue;
        }

        _owner?.RaisePropertyChanged(_propertyName);
        Changed?.Invoke();
    }

    public void Dispose()
    {
        _calculate = null;
        Changed = null;
    }
}
