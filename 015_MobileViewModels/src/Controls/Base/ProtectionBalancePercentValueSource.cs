/*
 * Wraps a factory-built percentage source that is fixed to one symbol, one size and one pips
 * value. Whenever any of the three contexts changes, the old inner source is unsubscribed and
 * disposed, a new one is built from the current context values, and this source invalidates
 * itself. Invalidations of the inner source pass straight through. The value is always read from
 * whichever inner source is current.
 */
using Core.Tools.Threading;
using Mobile.Domain.Context;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.ValueSources.Profit;

namespace Mobile.ViewModels.Controls.Base;

/// <summary>
/// The gross profit of a protection as a percentage of the balance, for the symbol, size and pips
/// currently in their contexts. The inner source is rebuilt whenever one of them changes.
/// </summary>
public sealed class ProtectionBalancePercentValueSource : ValueSourcePerDependency<string>
{
    private readonly ISymbolContext _symbolContext;
    private readonly ISizeContext _sizeContext;
    private readonly IProtectionContext _protectionContext;
    private readonly IProfitValuesFactory _profitValuesFactory;
    private IValueSourcePerDependency<string> _innerValueSource;
    /// <summary>
    /// Ignores context events that arrive after disposal, and makes Dispose run only once.
    /// </summary>
    private bool _isDisposed;

    public ProtectionBalancePercentValueSource(ISymbolContext symbolContext,
                                               ISizeContext sizeContext,
                                               IProtectionContext protectionContext,
                                               IProfitValuesFactory profitValuesFactory)
        : base(ThreadKind.Any)
    {
        _symbolContext = symbolContext;
        _sizeContext = sizeContext;
        _protectionContext = protectionContext;
        _profitValuesFactory = profitValuesFactory;

        _symbolContext.ValueChanged += OnContextChanged;
        _sizeContext.ValueChanged += OnContextChanged;
        _protectionContext.PipsValueChanged += OnContextChanged;

        CreateInnerValueSource();
    }

    private void CreateInnerValueSource()
    {
        _innerValueSource = _profitValuesFactory.GrossProfitInBalancePercentageAsString(
            _symbolContext.Value, _sizeContext.Value, _protectionContext.PipsValue);
        // Each new inner source gets its own subscription, which the removal in
        // DisposeInnerValueSource matches.
        _innerValueSource.Invalidated += OnInnerValueSourceInvalidated;
    }

    private void DisposeInnerValueSource()
    {
        _innerValueSource.Invalidated -= OnInnerValueSourceInvalidated;
        _innerValueSource.Dispose();
    }

    private void OnContextChanged()
    {
        if (_isDisposed)
            return;

        // Unsubscribing and disposing first keeps the discarded source from invalidating this one
        // later.
        DisposeInnerValueSource();
        CreateInnerValueSource();
        // Consumers are told to recalculate, which makes them read the new inner source.
        Invalidate();
    }

    private void OnInnerValueSourceInvalidated()
    {
        Invalidate();
    }

    protected override string CalculateValue()
    {
        return _innerValueSource.Value;
    }

    public override void Dispose()
    {
        // A second call returns at once, so the inner source is not disposed twice.
        if (_isDisposed)
            return;

        _isDisposed = true;
        _symbolContext.ValueChanged -= OnContextChanged;
        _sizeContext.ValueChanged -= OnContextChanged;
        _protectionContext.PipsValueChanged -= OnContextChanged;
        DisposeInnerValueSource();
        base.Dispose();
    }
}
