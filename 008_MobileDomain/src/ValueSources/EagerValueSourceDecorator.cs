/*
 * Wraps a value source and reacts to each inner invalidation by reading the new value at once. It
 * invalidates itself only if that value differs from the last one seen.
 */
using Core.Tools.Threading;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.ReferenceCounter;

namespace Mobile.Domain.ValueSources;

public class EagerValueSourceDecorator<TValue> : AbstractValueSource<TValue>, IEagerValueSource<TValue>
{
    /// <summary>
    /// Last inner value seen. It is used only for the change check, since Value reads the inner
    /// source directly.
    /// </summary>
    private TValue _value;

    public EagerValueSourceDecorator(IValueSource<TValue> innerValueSource, ThreadKind threadKind = ThreadKind.Nontrivial) : base(threadKind)
    {
        InnerValueSource = innerValueSource;
        InnerValueSource.Invalidated += OnInnerValueSourceInvalidated;
        _value = innerValueSource.Value;
    }

    protected IValueSource<TValue> InnerValueSource { get; }

    public override TValue Value => GetValue();

    private void OnInnerValueSourceInvalidated()
    {
        SetValue(InnerValueSource.Value);
    }

    private TValue GetValue()
    {
        return InnerValueSource.Value;
    }

    private void SetValue(TValue value)
    {
        // Uses object.Equals, so null equals null.
        if (Equals(_value, value))
        {
            return;
        }

        _value = value;
        Invalidate();
    }

    public virtual void Dispose()
    {
        InnerValueSource.Invalidated -= OnInnerValueSourceInvalidated;
    }
}
