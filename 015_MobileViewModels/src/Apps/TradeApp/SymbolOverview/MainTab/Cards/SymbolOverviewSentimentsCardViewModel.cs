/*
 * Shows the live sentiment of the context's symbol and decides where the card sits. It keeps one
 * subscription at a time. On a symbol change it drops the old sentiment's handler and repository
 * subscription, then fetches and subscribes for the new name. Every sentiment update, quick-trade
 * mode change or symbol switch raises all three bound properties together.
 */
using System;
using Core.Container;
using Mobile.Domain.CId.Sentiments;
using Mobile.Domain.Context;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Services.QuickTrade;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab.Cards;

/// <summary>
/// The traders' sentiment of the context's symbol: the buy and sell shares as whole percentages, live while the card
/// exists. Hidden while the sentiment has no data; shown under the quick-trade buttons while quick trade is on, else
/// under the chart.
/// </summary>
[Export(InstanceKind.InstancePerDependency, typeof(ISymbolOverviewSentimentsCardViewModel))]
public sealed class SymbolOverviewSentimentsCardViewModel : ViewModel, ISymbolOverviewSentimentsCardViewModel
{
    private readonly ISymbolContext _symbolContext;
    private readonly ILiveSentimentRepository _liveSentimentRepository;
    private readonly IQuickTradeService _quickTradeService;
    /// <summary>
    /// Name of the symbol currently subscribed in the repository, or null when there is none.
    /// </summary>
    private string _symbolName;
    private ISymbolSentiment _sentiment;

    public SymbolOverviewSentimentsCardViewModel(ISymbolContext symbolContext,
        ILiveSentimentRepository liveSentimentRepository,
        IQuickTradeService quickTradeService)
    {
        _symbolContext = symbolContext;
        _liveSentimentRepository = liveSentimentRepository;
        _quickTradeService = quickTradeService;
        _symbolContext.ValueChanged += OnSymbolChanged;
        _quickTradeService.IsQuickTradeModeEnabledChanged += RaiseAll;
        OnSymbolChanged();
    }

    /// <summary>
    /// Math.Round uses banker's rounding by default, so 49.5 gives 50 but 48.5 gives 48.
    /// </summary>
    public int BuyPercentage => HasData ? (int)Math.Round(_sentiment.BuyPercentage) : 0;

    public int SellPercentage => HasData ? (int)Math.Round(_sentiment.SellPercentage) : 0;

    public SymbolSentimentVisibility Visibility =>
        !HasData ? SymbolSentimentVisibility.Gone
        : _quickTradeService.IsQuickTradeEnabled ? SymbolSentimentVisibility.VisibleUnderQuickTrade
        : SymbolSentimentVisibility.VisibleUnderChart;

    private bool HasData => _sentiment?.HasData == true;

    private void OnSymbolChanged()
    {
        var symbolName = _symbolContext.Value?.Name;
        // The same name, null included, means no change. Returning here avoids subscribing twice
        // for one symbol.
        if (symbolName == _symbolName)
        {
            return;
        }

        // Must run before _symbolName is replaced, because it unsubscribes by the old name.
        Unsubscribe();
        _symbolName = symbolName;
        if (_symbolName != null)
        {
            _sentiment = _liveSentimentRepository.GetSentiment(_symbolName);
            // The handler is attached first, then the repository subscription; Unsubscribe undoes
            // both.
            _sentiment.Updated += RaiseAll;
            _liveSentimentRepository.Subscribe(_symbolName);
        }

        // Raised even when the new name is null, so the card hides once the old sentiment is
        // dropped.
        RaiseAll();
    }

    private void Unsubscribe()
    {
        if (_sentiment != null)
        {
            _sentiment.Updated -= RaiseAll;
            _sentiment = null;
        }

        if (_symbolName != null)
        {
            _liveSentimentRepository.Unsubscribe(_symbolName);
        }
    }

    private void RaiseAll()
    {
        RaisePropertyChanged(nameof(BuyPercentage));
        RaisePropertyChanged(nameof(SellPercentage));
        RaisePropertyChanged(nameof(Visibility));
    }

    public override void Dispose()
    {
        _symbolContext.ValueChanged -= OnSymbolChanged;
        _quickTradeService.IsQuickTradeModeEnabledChanged -= RaiseAll;
        Unsubscribe();
        base.Dispose();
    }
}
