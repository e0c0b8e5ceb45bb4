using Core.Tools.Extensions;

namespace Mobile.ViewModels.Instrumentation.ValueStorage;

public abstract class ValueStorageBase<TValue> : IValueStorageBase<TValue>
{
    private TValue _value;

    public TValue Value
    {
        get => _value;
        set
        {
            // An equal value, null included, is neither stored again nor raised, so an override
            // that assigns Value from SetValue returns here.
            if (Equals(_value, value))
                return;

            // Stored before SetValue runs, so overrides already read the new Value.
            _value = value;
            SetValue(_value);

            Changed.Raise();
        }
    }

    protected ValueStorageBase(TValue initialValue) => _value = initialValue;

    protected abstract void SetValue(TValue value);

    public event Action? Changed;
}
