/*
 * Value storage whose SetValue writes straight to Value with no other step. The private
 * constructor means instances are created only through Create.
 */
namespace Mobile.ViewModels.Instrumentation.ValueStorage;

public class DummyStorage<TValue> : ValueStorageBase<TValue>
{
    private DummyStorage(TValue initialValue) : base(initialValue)
    {
    }

    protected override void SetValue(TValue value)
    {
        Value = value;
    }

    public static DummyStorage<TValue> Create(TValue initialValue)
    {
        return new DummyStorage<TValue>(initialValue);
    }
}
