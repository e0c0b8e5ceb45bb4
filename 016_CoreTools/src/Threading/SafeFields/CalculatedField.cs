using Core.Tools.NotifyPropertyChanged;

namespace Core.Tools.Threading.SafeFields;

internal sealed class CalculatedField<T> : ICalculatedField<T>
{
    private readonly object _sync = new();
    private readonly IViewModel _owner;
    private readonly string _propertyName;
    private Func<T> _calculate;
    private T _value;

    public CalculatedField(IViewModel owner, string propertyName, Func<T> calculate, T initialValue)
    {
        _owner = owner;
        _propertyName = propertyName;
        _calculate = calculate;
        _value = initialValue;
    }

    public event Action Changed;

    public T Value => Get();

    public T Get()
    {
        lock (_sync)
        {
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
            if (_calculate == null || EqualityComparer<T>.Default.Equals(_value, newValue))
            {
                return;
            }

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
