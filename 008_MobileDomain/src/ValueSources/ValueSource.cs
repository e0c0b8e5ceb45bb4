/*
 * Base for lazily computed sources. Each read asserts the configured thread, computes the value
 * once, and returns the cached value until Invalidate clears it and notifies through the base.
 */
using Core.Tools.Threading;
using Core.Tools.Threading.Asserts;

namespace Mobile.Domain.ValueSources;

public abstract class ValueSource<TValue> : AbstractValueSource<TValue>
{
    private TValue _value = default!;
    /// <summary>
    /// Kept apart from _value so that a computed default is not recomputed on every read.
    /// </summary>
    private bool _wasValueCalculated;

    public override TValue Value
    {
        get
        {
            ThreadAssert.AlwaysThreadIs(ThreadKind);
            
            if (!_wasValueCalculated)
            {
                _value = CalculateValue();
                _wasValueCalculated = true;
            }

            return _value;
        }
    }

    protected ValueSource(ThreadKind threadKind = ThreadKind.Nontrivial) : base(threadKind)
    {
    }

    protected override void Invalidate()
    {
        _value = default!;
        _wasValueCalculated = false;
        base.Invalidate();
    }

    protected abstract TValue CalculateValue();
}
