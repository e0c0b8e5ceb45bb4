/*
 * Keeps a formatted gross profit up to date by listening to its inputs while calculations run.
 * StartCalculations and StopCalculations mirror each other and must be called in pairs; otherwise
 * handlers leak or fire twice. A symbol change also swaps the deposit exchanger, while the other
 * inputs only invalidate. _deferExchanger is owned here and is released, meaning unsubscribed and
 * disposed, before any replacement and when calculations stop.
 */
using Mobile.Domain.Symbols.Exchangers.Defer;

namespace Mobile.ViewModels.ValueSources.Profit;

public sealed partial class FormattedGrossProfitInDepositAssetValueSource
{
    /// <summary>
    /// Follows every input of the calculation. The exchanger converts the symbol's quote asset to
    /// the deposit asset, so it is replaced whenever the symbol changes.
    /// </summary>
    private void StartCalculations()
    {
        _depositAssetProvider.IsReadyChangedEvent.AddListener(this);
        _symbolContext.ValueChanged += OnSymbolChanged;
        _tradeSideContext.ValueChanged += OnInputChanged;
        _sizeContext.ValueChanged += OnInputChanged;
        _estimatedPriceValueSource.Invalidated += OnInputChanged;
        _entryPriceValueSource.Invalidated += OnInputChanged;
        RecreateExchanger();
    }

    private void StopCalculations()
    {
        _depositAssetProvider.IsReadyChangedEvent.RemoveListener(this);
        _symbolContext.ValueChanged -= OnSymbolChanged;
        _tradeSideContext.ValueChanged -= OnInputChanged;
        _sizeContext.ValueChanged -= OnInputChanged;
        _estimatedPriceValueSource.Invalidated -= OnInputChanged;
        _entryPriceValueSource.Invalidated -= OnInputChanged;
        ReleaseExchanger();
    }

    private void OnSymbolChanged()
    {
        // The exchanger is rebuilt before Invalidate so that a recalculation triggered by the
        // invalidation already uses the new quote asset.
        RecreateExchanger();
        Invalidate();
    }

    private void OnInputChanged()
    {
        Invalidate();
    }

    private void RecreateExchanger()
    {
        ReleaseExchanger();

        var symbol = _symbolContext.Value;
        // With no symbol there is no quote asset to convert from, so the exchanger stays null.
        if (symbol == null)
        {
            return;
        }

        IDeferExchanger deferExchanger = _depositDeferExchangerWrapperFactory.CreateExchangerForFromAsset(symbol.QuoteAsset);
        deferExchanger.ChangedEvent.AddListener(this);
        _deferExchanger = deferExchanger;
    }

    private void ReleaseExchanger()
    {
        var deferExchanger = _deferExchanger;
        if (deferExchanger == null)
        {
            return;
        }

        // The field is cleared first, so a repeated release, even one reached during Dispose,
        // finds null and returns without disposing twice.
        _deferExchanger = null;
        deferExchanger.ChangedEvent.RemoveListener(this);
        deferExchanger.Dispose();
    }
}
