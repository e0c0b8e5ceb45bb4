/*
 * Builds the blotter card for a trading-central target. The constructor copies the target's story
 * title, summary, image and term into fixed properties and wraps the target in a constant context.
 * Only when the blotter item carries a symbol model does it also create a symbol context and an
 * activated trade view model fed by a target trading data provider. Spot quotes for that symbol
 * are subscribed while IsInVisibleArea is true and released when it turns false or the card is
 * disposed. The details command pushes a details screen built from the same symbol and target
 * contexts, and the settings command pushes the symbol aliases screen.
 */
using System;
using Core.Container;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Blotter.Events;
using Mobile.Domain.Context;
using Mobile.Domain.Extensions;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Trading.Signals.Common;
using Mobile.ViewModels.Apps.Blotter.Filter.SymbolAliases;
using Mobile.ViewModels.Apps.TradeApp.Autochartists;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Targets.Common.Context;
using Mobile.ViewModels.Chart.Targets.Common.Trade;
using Mobile.ViewModels.Chart.Targets.Common.Trade.DataProvider;
using Mobile.ViewModels.Chart.Targets.TradingCentral.Trade.DataProvider;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Extensions;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Apps.Blotter.Items.Target;

[Export(InstanceKind.Factory, typeof(IBlotterTargetCardContentViewModel))]
public sealed class BlotterTargetCardContentViewModel : ViewModel, IBlotterTargetCardContentViewModel
{
    /// <summary>
    /// Holds the visibility flag; its change callback is what starts and stops the quote
    /// subscription.
    /// </summary>
    private readonly IThreadSafeField<bool> _isInVisibleAreaField;
    private readonly INavigationService _navigationService;
    private readonly ISpotQuoteSubscriptionManager _spotQuoteSubscriptionManager;
    /// <summary>
    /// Stays null when the blotter item has no symbol model; in that case there is no trade view
    /// model and no quote subscription.
    /// </summary>
    private readonly ISymbolContext? _symbolContext;
    private readonly ITargetConstantContext<ITradingCentralTarget> _targetContext;
    private readonly IBlotterTargetDetailsViewModelFactory _targetDetailsViewModelFactory;
    private readonly ITargetTradingDataProvider _targetTradingDataProvider;
    /// <summary>
    /// Set only while the card is visible, from a subscribe call until the next unsubscribe clears
    /// it.
    /// </summary>
    private ISubscription? _subscriptionToQuotes;

    public BlotterTargetCardContentViewModel(
        ITargetBlotterItem blotterItem,
        ITargetTradeViewModelFactory tradeViewModelFactory,
        ITargetConstantContextFactory targetConstantContextFactory,
        ISymbolContextFactoryWithoutLifetimeScope symbolContextFactory,
        Func<string, IImageViewModel> imageViewModelFactory,
        IBlotterTargetDetailsViewModelFactory targetDetailsViewModelFactory,
        INavigationService navigationService,
        INavigationCommandFactory navigationCommandFactory,
        ISpotQuoteSubscriptionManager spotQuoteSubscriptionManager,
        ITradingCentralTargetTradingDataProviderFactory targetTradingDataProviderFactory)
    {
        // The property pattern matches only a non-null symbol model, so cards without one skip the
        // symbol context entirely.
        if (blotterItem.SymbolModel is { } symbolModel)
        {
            _symbolContext = symbolContextFactory.CreateForSymbol(symbolModel);
        }

        var target = blotterItem.TradingCentralTarget;
        _targetContext = targetConstantContextFactory.Create(target);
        _targetDetailsViewModelFactory = targetDetailsViewModelFactory;
        _navigationService = navigationService;
        _spotQuoteSubscriptionManager = spotQuoteSubscriptionManager;
        StoryTitle = target.Story.Title;
        StorySummary = target.Story.Summary;
        ImageViewModel = imageViewModelFactory(target.ImageUrl);
        Term = target.Term.ToDisplayString();
        // Built from _targetContext, which is why the target context has to be created first.
        _targetTradingDataProvider = targetTradingDataProviderFactory.Create(_targetContext);
        ShowDetailsCommand = navigationCommandFactory.Create(ShowDetails);
        ShowSettingsCommand = navigationCommandFactory.Create(ShowSettings);

        // Created before the early return below, so IsInVisibleArea also works on cards without a
        // symbol; it starts false, and no subscription is made until the view sets it to true.
        _isInVisibleAreaField = ThreadSafeFields.CreateMutable(this, false, OnIsInVisibleAreaChanged);

        // Without a symbol context there is nothing to trade, so TradeViewModel is left null.
        if (_symbolContext is null)
        {
            return;
        }

        // Uses the tap mode that asks for confirmation and the "blotter_Target" name, with the
        // trading-central caption.
        TradeViewModel = tradeViewModelFactory.Create(_symbolContext,
                                                      _targetTradingDataProvider,
                                                      null,
                                                      TapTradeMode.WithConfirmation,
                                                      "blotter_Target",
                                                      LocalizedStrings.MobileStrings.TradingCentral);
        TradeViewModel.Activate();
    }

    public INavigationCommand ShowSettingsCommand { get; }

    public INavigationCommand ShowDetailsCommand { get; }

    public string Term { get; }

    public IImageViewModel ImageViewModel { get; }

    public string StoryTitle { get; }

    public ITargetTradeViewModel? TradeViewModel { get; }

    public string StorySummary { get; }

    /// <summary>
    /// The setter goes through the thread-safe field, which calls OnIsInVisibleAreaChanged with the
    /// new value.
    /// </summary>
    public bool IsInVisibleArea
    {
        get => _isInVisibleAreaField.Get();
        set => _isInVisibleAreaField.Set(value);
    }

    private void OnIsInVisibleAreaChanged(bool latestValue)
    {
        if (latestValue)
        {
            TryToSubscribeToSymbol();
        }
        else
        {
            TryToUnsubscribeFromSymbol();
        }
    }

    private void TryToSubscribeToSymbol()
    {
        if (_symbolContext is null)
        {
            return;
        }

        // Subscribes with a one-element array holding only this card's symbol id.
        _subscriptionToQuotes = _spotQuoteSubscriptionManager.SubscribeToSymbols(new[] { _symbolContext.Value.Id });
    }

    private void TryToUnsubscribeFromSymbol()
    {
        // A repeated call does nothing, because the field is null after the first one.
        _subscriptionToQuotes?.Unsubscribe();
        _subscriptionToQuotes = null;
    }

    private void ShowDetails()
    {
        // _symbolContext is passed as it is, so it is null for cards built without a symbol model.
        var screen = _targetDetailsViewModelFactory.Create(_symbolContext, _targetContext);

        _navigationService.Push(screen);
    }

    private void ShowSettings()
    {
        _navigationService.Push(typeof(TradingCentralSymbolAliasesViewModel));
    }

    public override void Dispose()
    {
        // The quote subscription ends first; then the data provider is disposed, then the target
        // context it was built from.
        TryToUnsubscribeFromSymbol();
        _targetTradingDataProvider.Dispose();
        _targetContext.Dispose();
        _isInVisibleAreaField.Dispose();
        TradeViewModel?.Dispose();
        ImageViewModel.Dispose();
        ShowDetailsCommand.Dispose();

        base.Dispose();
    }
}
