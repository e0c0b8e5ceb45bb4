using System;
using System.Collections.Concurrent;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.CId.EmailAlerts.PriceAlerts;
using Mobile.Domain.Localization;
using Mobile.Domain.Symbols;
using Mobile.LocalizedStrings;

namespace Mobile.ViewModels.Apps.TradeApp.PriceAlerts;

/// <summary>
/// The condition of a price alert as its list shows it: the quote's localized name and the
/// comparison, e.g. "Bid >=" or "Ask <=". The strings are cached per quote and condition; a culture
/// change clears the cache and raises CacheCleared.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IConditionStringCalculator))]
public sealed class ConditionStringCalculator : IConditionStringCalculator, ICurrentCultureChangedListener
{
    private readonly ConcurrentDictionary<(QuoteType, ConditionType), string> _cache = new();

    public ConditionStringCalculator(ICurrentCultureService currentCultureService)
    {
        currentCultureService.CurrentCultureChangedEvent.AddListener(this);
    }

    public event Action CacheCleared;

    public string GetConditionString(QuoteType quoteType, ConditionType conditionType) =>
        _cache.GetOrAdd((quoteType, conditionType), key => $"{QuoteName(key.Item1)} {Comparison(key.Item2)}");

    public void OnCurrentCultureChanged()
    {
        _cache.Clear();
        CacheCleared.Raise();
    }

    private static string QuoteName(QuoteType quoteType) => quoteType switch
    {
        QuoteType.Bid => MobileStrings.Bid,
        QuoteType.Ask => MobileStrings.Ask,
        _ => quoteType.ToString(),
    };

    private static string Comparison(ConditionType conditionType) =>
        conditionType == ConditionType.LessOrEqual ? "<=" : ">=";
}
