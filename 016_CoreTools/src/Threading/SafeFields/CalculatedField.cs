/*
 * Caches a value computed by a delegate. Get calculates it when first needed, and Refresh
 * recalculates and, on a change, notifies the owner and Changed. Calculations run outside the
 * lock, so they can read other fields and never block readers.
 */
using Core.Tools.NotifyPropertyChanged;

namespace Core.Tools.Threading.SafeFields;

internal sealed class CalculatedField<T> : ICalculatedField<T>
{
    // The fields whose calculation runs on this thread: a calculation that reads its own field gets the value before it.
    [ThreadStatic] private static List<object> t_calculating;

    private readonly object _sync = new();
    private readonly IViewModel _owner;
    private readonly string _propertyName;
    private Func<T> _calculate;
    private T _value;
    private bool _calculated;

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
    /// The value of the last calculation; the first read calculates it when no Refresh has yet.
    /// </summary>
    public T Get()
    {
        var calculate = _calculate;
        lock (_sync)
        {
            // A disposed field, or a read from inside its own calculation, returns the stored
            // value, which starts as initialValue.
            if (_calculated || calculate == null || t_calculating?.Contains(this) == true)
            {
                return _value;
            }
        }

        var value = Calculate(calculate);
        lock (_sync)
        {
            // When two threads calculate at the same time, the first result is kept and both
            // threads return it.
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

        var newValue = Calculate(calculate);
        lock (_sync)
        {
            // An unchanged result raises nothing. The first Refresh before any Get always raises,
            // even when the result equals the initial value. A Dispose during the calculation
            // drops the result.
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

    private T Calculate(Func<T> calculate)
    {
        (t_calculating ??= new List<object>()).Add(this);
        try
        {
            return calculate();
        }
        finally
        {
            // Removed even when the calculation throws. The exception then reaches Get or Refresh
            // with the stored value unchanged.
            t_calculating.Remove(this);
        }
    }

    public void Dispose()
    {
        _calculate = null;
        Changed = null;
    }
}
