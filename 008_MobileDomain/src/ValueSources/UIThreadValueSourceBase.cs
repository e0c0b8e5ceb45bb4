/*
 * Lazily computed, cached value for UI-thread sources: the first read calls CalculateValue, and
 * later reads return the cache until Invalidate clears it. Unlike ValueSource, it does not assert
 * the calling thread.
 */
using Core.Tools.Threading;

namespace Mobile.Domain.ValueSources;

public abstract class UIThreadValueSourceBase<TValue> : AbstractValueSource<TValue>
{
    private TValue? _value;
    /// <summary>
    /// A separate flag, so a null or default result is cached too.
    /// </summary>
    private bool _wasValueCalculated;

    public override TValue? Value
    {
        get
        {
            if (_wasValueCalculated)
            {
                return _value;
            }

            _value = CalculateValue();
            _wasValueCalculated = true;
            return _value;
        }
    }

    protected UIThreadValueSourceBase() : base(ThreadKind.UI)
    {
    }

    protected override void Invalidate()
    {
        _value = default;
        _wasValueCalculated = false;
        base.Invalidate();
    }

    protected abstract TValue? CalculateValue();

    public virtual void Dispose()
    {
    }
}
