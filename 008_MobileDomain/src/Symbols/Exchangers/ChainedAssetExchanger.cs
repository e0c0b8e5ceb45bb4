/*
 * Composes several exchangers into one by feeding each one's output into the next. For example, 10
 * through a 1.1 rate and then a 150 rate gives 11 and then 1650. It can exchange only when every
 * inner exchanger can, and it re-checks whenever any of them reports a change. It disposes those
 * inner exchangers that are disposable.
 */
using Core.Tools.Extensions;

namespace Mobile.Domain.Symbols.Exchangers;

public sealed class ChainedAssetExchanger : AssetExchangerBase, ICanExchangeChangedListener
{
    private readonly IList<IAssetExchanger> _exchangers;

    public ChainedAssetExchanger(IList<IAssetExchanger> exchangers)
        : base(exchangers.SelectMany(exchanger => exchanger.RelatedSymbols))
    {
        _exchangers = exchangers;
        foreach (var exchanger in _exchangers)
            exchanger.CanExchangeChangedEvent.AddListener(this, true);
    }

    public void OnCanExchangeChanged()
    {
        RaiseCanExchangeChanged();
    }

    protected override bool CalculateCanExchange()
    {
        // An empty list yields true here, and ExchangeImpl then returns the input unchanged.
        return _exchangers.All(exchanger => exchanger.CanExchange);
    }

    protected override decimal ExchangeImpl(decimal value)
    {
        var result = value;
        for (int i = 0; i < _exchangers.Count; ++i)
        {
            result = _exchangers[i].Exchange(result);
        }

        return result;
    }

    public override void Dispose()
    {
        foreach (var exchanger in _exchangers)
            exchanger.CanExchangeChangedEvent.RemoveListener(this);
        _exchangers.OfType<IDisposable>().DisposeAll();
        base.Dispose();
    }
}
