/*
 * Formats the daily change, high and low line for the current symbol of a context and keeps it
 * current. The constructor listens to the symbol context and creates a daily change source for the
 * first symbol. On a symbol change the old source is detached and disposed and a new one made,
 * then the value is invalidated so CalculateValue runs again. Quotes and the daily change source
 * both invalidate the value. Dispose undoes every subscription and disposes the owned daily change
 * source.
 */
using Mobile.Domain.Context;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes.ValueSources;
using Mobile.Domain.ValueSources;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Converters;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.DailyChange;

/// <summary>
/// "Change: +0.25% H: 1.10200 L: 1.09800" for the symbol of a context: the daily change in percent and the day's
/// high and low. Follows the context to a new symbol and is recalculated on every quote or daily change.
/// </summary>
[Export(InstanceKind.PerDependency, typeof(ISymbolDailyChangeHighLowDescriptionContextValueSource))]
public sealed class SymbolDailyChangeHighLowDescriptionContextValueSource : ValueSourcePerDependency<string>,
    ISymbolDailyChangeHighLowDescriptionContextValueSource
{
    /// <summary>
    /// Shown in place of a null high or low.
    /// </summary>
    private const string Missing = "—";

    private readonly IPriceDeviationValueSourceFactory _priceDeviationValueSourceFactory;
    private readonly ISymbolContext _symbolContext;
    /// <summary>
    /// Owned here: created per symbol and disposed on a symbol change or in Dispose; null while the
    /// context holds no symbol.
    /// </summary>
    private IValueSourcePerDependency<PriceDeviation?> _dailyChange;

    public SymbolDailyChangeHighLowDescriptionContextValueSource(ISymbolContext symbolContext,
        IPriceDeviationValueSourceFactory priceDeviationValueSourceFactory)
    {
        _symbolContext = symbolContext;
        _priceDeviationValueSourceFactory = priceDeviationValueSourceFactory;

        _symbolContext.ValueChanged += OnSymbolChanged;
        _symbolContext.QuotesChanged += OnQuotesChanged;
        AttachDailyChange();
    }

    protected override string CalculateValue()
    {
        var symbol = _symbolContext.Value;
        // No symbol gives an empty string rather than the format with its placeholders.
        if (symbol == null)
        {
            return string.Empty;
        }

        return string.Format(MobileStrings.Change_0_1_High_2_Low_3,
            DailyChangePercentConverter.Convert(_dailyChange?.Value?.PriceDeviationInPercentage),
            symbol.High?.ToString() ?? Missing,
            symbol.Low?.ToString() ?? Missing);
    }

    private void OnSymbolChanged()
    {
        // Detaching first stops the old source from invalidating this one and disposes it before
        // the new symbol's source replaces the field; without this the old source would keep
        // firing and never be disposed.
        DetachDailyChange();
        AttachDailyChange();
        Invalidate();
    }

    private void OnQuotesChanged(QuoteType quoteType) => Invalidate();

    private void AttachDailyChange()
    {
        if (_symbolContext.Value == null)
        {
            return;
        }

        _dailyChange = _priceDeviationValueSourceFactory.CreateDailyChange(_symbolContext.Value);
        // Subscribed straight to Invalidate, so every change of the daily change recalculates the
        // whole line, high and low included.
        _dailyChange.Invalidated += Invalidate;
    }

    private void DetachDailyChange()
    {
        if (_dailyChange == null)
        {
            return;
        }

        _dailyChange.Invalidated -= Invalidate;
        _dailyChange.Dispose();
        // Reset to null so a second detach, such as Dispose after a change to no symbol, does
        // nothing.
        _dailyChange = null;
    }

    public override void Dispose()
    {
        _symbolContext.ValueChanged -= OnSymbolChanged;
        _symbolContext.QuotesChanged -= OnQuotesChanged;
        // Detaching before base.Dispose keeps the daily change source from invalidating an already
        // disposed source.
        DetachDailyChange();
        base.Dispose();
    }
}
