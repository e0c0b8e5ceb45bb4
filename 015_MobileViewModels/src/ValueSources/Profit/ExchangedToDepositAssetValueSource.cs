/*
 * Converts the inner source's amount through a deferred exchanger. It yields null while the
 * exchanger cannot exchange or the inner value is missing. An exchanger change invalidates the
 * cached result so it is calculated again.
 */
using Mobile.Domain.Symbols.Exchangers.Defer;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.ValueSources.Profit;

public sealed partial class ExchangedToDepositAssetValueSource : ValueSourcePerDependency<decimal?>, IDeferExchangerChangedListener
{
    protected override decimal? CalculateValue()
    {
        if (!_exchanger.CanExchange)
        {
            return null;
        }

        if (_innerSource.Value == null)
        {
            return null;
        }
        
        return _exchanger.Exchange(_innerSource.Value.Value);
    }
    
    private readonly IDeferExchanger _exchanger;

    private readonly IValueSourcePerDependency<decimal?> _innerSource;

    public void OnDeferExchangerChanged(IDeferExchanger deferExchanger)
    {
        Invalidate();
    }
}
