/*
 * Drives a signal's details screen, and every text property reads the target context when it is
 * accessed. The constructor creates the data provider and the first image. Only when a symbol
 * context is given does it also create an activated trade view model. It then subscribes to both
 * target events and reports itself opened to the full-screen chart service, and Dispose mirrors
 * that by reporting it closed. On each target event the image is rebuilt only if its URL differs,
 * and then all properties are raised.
 */
using System;
using Mobile.Domain.Context;
using Mobile.Domain.Trading.Signals.Common;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.TradeApp.Autochartists;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Targets.Common.Context;
using Mobile.ViewModels.Chart.Targets.Common.Trade;
using Mobile.ViewModels.Chart.Targets.Common.Trade.DataProvider;
using Mobile.ViewModels.Chart.Targets.TradingCentral.Trade.DataProvider;
using Mobile.ViewModels.Extensions;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.Application;

namespace Mobile.ViewModels.Chart.Targets.TradingCentral.Details;

/// <summary>
/// The details screen of a Trading Central signal: its term, story (title, summary and details), chart
/// image and publish time in the user's time, with the trade controls of the signal's symbol (none
/// without a symbol). It follows the target context's changes, registers with the full-screen chart
/// as a screen opened over it, and owns its trade view model and trading data provider; the target
/// context stays the caller's.
/// </summary>
public class TradingCentralTargetDetailsViewModel : ViewModel, ITradingCentralTargetDetailsViewModel, IDisposable
{
    /// <summary>
    /// Shared with the action sheet, so both show the publish time in one format.
    /// </summary>
    public const string PublishTimeFormat = "dd MMM yyyy HH:mm";
    /// <summary>
    /// Sent with trades from this screen, which sets them apart from action-sheet trades.
    /// </summary>
    public const string AnalyticSource = "target_Details";

    private readonly Func<string, IImageViewModel> _imageViewModelFactory;
    private readonly IOpenedFromFullScreenChartScreensService _openedFromFullScreenChartScreensService;
    private readonly ITargetContext<ITradingCentralTarget> _targetContext;
    private readonly ITargetTradingDataProvider _targetTradingDataProvider;
    private readonly IUserTimeStringWithOffsetProvider _userTimeStringWithOffsetProvider;
    private IImageViewModel _imageViewModel;
    /// <summary>
    /// The URL behind the current image view model, compared in UpdateImage so an unchanged image
    /// is not rebuilt.
    /// </summary>
    private string _imageUrl;

    public TradingCentralTargetDetailsViewModel(ISymbolContext symbolContext,
                                                ITargetContext<ITradingCentralTarget> targetContext,
                                                Func<string, IImageViewModel> imageViewModelFactory,
                                                ITargetTradeViewModelFactory targetTradeViewModelFactory,
                                                IUserTimeStringWithOffsetProvider userTimeStringWithOffsetProvider,
                                                IOpenedFromFullScreenChartScreensService openedFromFullScreenChartScreensService,
                                                ITradingCentralTargetTradingDataProviderFactory targetTradingDataProviderFactory)
    {
        _targetContext = targetContext;
        _imageViewModelFactory = imageViewModelFactory;
        _userTimeStringWithOffsetProvider = userTimeStringWithOffsetProvider;
        _openedFromFullScreenChartScreensService = openedFromFullScreenChartScreensService;
        _targetTradingDataProvider = targetTradingDataProviderFactory.Create(targetContext);
        // Runs before the subscriptions, so ImageViewModel is set even if no target event ever
        // arrives. With no target, the factory receives a null URL.
        UpdateImage();

        // Without a symbol context TradeViewModel stays null, so readers of the property and
        // Dispose both allow for null.
        if (symbolContext != null)
        {
            TradeViewModel = targetTradeViewModelFactory.Create(symbolContext,
                                                                _targetTradingDataProvider,
                                                                null,
                                                                TapTradeMode.WithConfirmation,
                                                                AnalyticSource,
                                                                MobileStrings.TradingCentral);
            TradeViewModel.Activate();
        }

        _targetContext.TargetChanged += OnTargetChanged;
        _targetContext.TargetUpdated += OnTargetChanged;
        // Called last, once the instance is complete. Dispose sends the matching closed notice.
        _openedFromFullScreenChartScreensService.NotifyScreenOpened(this);
    }

    public string AnalyticScreenId => AnalyticScreen.TargetDetails;

    /// <summary>
    /// Null rather than empty when there is no target, unlike PublishTime.
    /// </summary>
    public string Term => Target?.Term.ToDisplayString();

    public string StoryTitle => Target?.Story?.Title;

    public string StorySummary => Target?.Story?.Summary;

    public string StoryDetails => Target?.Story?.DetailsSeparatedByBlankLines;

    public string PublishTime => Target is { } target
        ? _userTimeStringWithOffsetProvider.Get(target.UtcPublishTime, PublishTimeFormat)
        : string.Empty;

    public IImageViewModel ImageViewModel => _imageViewModel;

    /// <summary>
    /// Null when the signal's symbol is not known.
    /// </summary>
    public ITargetTradeViewModel TradeViewModel { get; }

    private ITradingCentralTarget Target => _targetContext.Target;

    private void OnTargetChanged()
    {
        UpdateImage();
        RaiseAllPropertiesChanged();
    }

    /// <summary>
    /// A new image view model only when the target's image changes.
    /// </summary>
    private void UpdateImage()
    {
        var imageUrl = Target?.ImageUrl;
        // Example: an update with the same URL returns here. A change from a URL to null still
        // rebuilds, since null differs from the stored URL.
        if (_imageViewModel != null && imageUrl == _imageUrl)
        {
            return;
        }

        // The old image is released before the new one is made, so only one image view model is
        // alive at a time.
        _imageViewModel?.Dispose();
        _imageUrl = imageUrl;
        _imageViewModel = _imageViewModelFactory(imageUrl);
    }

    public override void Dispose()
    {
        _targetContext.TargetChanged -= OnTargetChanged;
        _targetContext.TargetUpdated -= OnTargetChanged;
        // Reported closed before the owned parts are released, mirroring the opened notice sent at
        // the end of construction.
        _openedFromFullScreenChartScreensService.NotifyScreenClosed(this);
        TradeViewModel?.Dispose();
        _targetTradingDataProvider.Dispose();
        _imageViewModel?.Dispose();
        base.Dispose();
    }
}
