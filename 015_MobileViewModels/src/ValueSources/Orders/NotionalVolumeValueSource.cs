/*
 * Converts a stake through a deferred exchanger for the symbol's quote asset and expresses the
 * result in pip-size units, recomputing whenever the exchanger reports a change.
 */
using Mobile.Domain.Account;
using Mobile.Domain.Exchangers;
using Mobile.Domain.Extensions;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Exchangers.Defer;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.ValueSources.Orders;

public class NotionalVolumeValueSource : ValueSourcePerDependency<decimal?>, IDeferExchangerChangedListener
{
    private readonly IDeferExchanger _deferExchanger;
    private readonly decimal _stake;
    private readonly ISymbol _symbol;

    public NotionalVolumeValueSource(decimal stake, ISymbol symbol, IDepositDeferExchangerFactory depositDeferExchangerFactory)
    {
        _stake = stake;
        _symbol = symbol;
        _deferExchanger = depositDeferExchangerFactory.CreateExchanger(symbol.QuoteAsset, ExchangeDirection.OppositeToQuotes);
        _deferExchanger.ChangedEvent.AddListener(this);
    }

    void IDeferExchangerChangedListener.OnDeferExchangerChanged(IDeferExchanger deferExchanger)
    {
        Invalidate();
    }

    protected override decimal? CalculateValue()
    {
        // Until the exchanger can exchange, the value is null rather than zero.
        if (!_deferExchanger.CanExchange)
        {
            return default(decimal?);
        }

        // Example: if the exchanged stake is 5 and the pip size 0.0001, the value is 50000.
        return new decimal?(_deferExchanger.Exchange(_stake) / _symbol.DigitsInfo.PipSize);
    }

    public override void Dispose()
    {
        // Both the exchanger and the listener registration are released here, so whoever created
        // the instance must dispose it.
        _deferExchanger.Dispose();
        _deferExchanger.ChangedEvent.RemoveListener(this);
        base.Dispose();
    }
}
