/*
 * Blotter card for a modified position. The constructor copies symbol, direction, size, account
 * and environment from the event info. It builds a title and a main message chosen by the kind of
 * change, and creates a position action view model for the same item, position id and trader
 * account. Stop loss and LanmeTor texts are formatted by a call made at the end of the constructor
 * and not awaited. That call runs under a private cancellation token that Dispose cancels.
 */
using System;
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Domain.Account;
using Mobile.Domain.Analytic;
using Mobile.Domain.Blotter;
using Mobile.Domain.Blotter.Events.Trade;
using Mobile.Domain.Extensions;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Apps.Blotter.ValueSources;
using Mobile.ViewModels.Localization;

namespace Mobile.ViewModels.Apps.Blotter.Items.Trade;

public class PositionModifiedItemViewModel : BlotterItemViewModelBase, IPositionModifiedItemViewModel
{
    private readonly IBlotterSymbolValueFormatterService _blotterSymbolValueFormatterService;
    private readonly IPositionModifiedEventInfo _eventInfo;
    /// <summary>
    /// Owned by this card. Its public token goes to every format call, and Cancel in Dispose stops
    /// any formatting still pending.
    /// </summary>
    private readonly IPrivateCancellationToken _privateCancellationToken;
    private string _stopLoss;
    private string _lanmeTor;

    public PositionModifiedItemViewModel(IPositionModifiedBlotterItem item,
                                         IBlotterTimeValueSourceFactory blotterTimeValueSourceFactory,
                                         IBlotterSizeFormatter blotterSizeFormatter,
                                         IAnalyticService analyticService,
                                         IPositionActionViewModelFactory positionActionViewModelFactory,
                                         IBlotterSymbolValueFormatterService blotterSymbolValueFormatterService,
                                         IPrivateCancellationTokenFactory privateCancellationTokenFactory,
                                         ITradeSideLocalizationService tradeSideLocalizationService) : base(
        item,
        blotterTimeValueSourceFactory,
        analyticService)
    {
        _blotterSymbolValueFormatterService = blotterSymbolValueFormatterService;
        _eventInfo = item.EventInfo;
        SymbolName = _eventInfo.SymbolName;
        DirectionText = tradeSideLocalizationService.ToLocalizedString(_eventInfo.TradeSide);
        PositionId = _eventInfo.PositionId;
        // Set before GetMainMessageText, because every message variant reads it.
        QuantityValueText = blotterSizeFormatter.FormatAsQuantityString(_eventInfo.Size);
        EnvironmentType = _eventInfo.TraderAccount.GetEnvironmentTypeOrDefault();
        AccountText = _eventInfo.TraderAccount.GetAccountText();
        // Assigned before the message is built; all four templates read it.
        TradeSide = _eventInfo.TradeSide;
        // Must exist before FormatStopLossAndLanmeTor is called at the end of the constructor,
        // because that method reads its PublicToken.
        _privateCancellationToken = privateCancellationTokenFactory.Create();
        Title = string.Format(LocalizedStrings.MobileStrings._0_PositionModified, SymbolName);
        // Needs TradeSide, SymbolName and QuantityValueText from the lines above; built earlier,
        // the message would use default values.
        MainMessageText = GetMainMessageText();

        // Uses the same blotter item, position id and trader account as this card, so the action
        // targets the modified position.
        PositionActionViewModel = positionActionViewModelFactory.Create(item,
                                                                        _eventInfo.PositionId,
                                                                        _eventInfo.TraderAccount);

        // The returned task is discarded, so the constructor returns before the values arrive;
        // they show up later through SetProperty change notifications.
        FormatStopLossAndLanmeTor();
    }

    private TradeSide TradeSide { get; }

    public string Title { get; }

    public string MainMessageText { get; }

    public EnvironmentType EnvironmentType { get; }

    public string DirectionText { get; }

    public string AccountText { get; }

    public string SymbolName { get; }

    public string QuantityValueText { get; }

    public string? LanmeTor
    {
        get => _lanmeTor;
        private set => SetProperty(ref _lanmeTor, value);
    }

    public string? StopLoss
    {
        get => _stopLoss;
        private set => SetProperty(ref _stopLoss, value);
    }

    public long PositionId { get; }

    public IPositionActionViewModel PositionActionViewModel { get; }

    /// <summary>
    /// Note the placeholder order: the two volume templates take side, symbol, quantity, while the
    /// other two take side, quantity, symbol. For DirectionChanged, the inverted event side fills
    /// {0} and the event's own side fills {3}. Unknown kinds throw while the constructor is
    /// running.
    /// </summary>
    private string GetMainMessageText() =>
        _eventInfo.PositionModifiedType switch
        {
            PositionModifiedType.VolumeIncreased => string.Format(LocalizedStrings.MobileStrings.TheSizeOfYour_0_PositionOf_1_WasIncreasedTo_2,
                                                                  TradeSide,
                                                                  SymbolName,
                                                                  QuantityValueText),

            PositionModifiedType.VolumeDecreased => string.Format(LocalizedStrings.MobileStrings.TheSizeOfYour_0_PositionOf_1_WasDecreasedTo_2,
                                                                  TradeSide,
                                                                  SymbolName,
                                                                  QuantityValueText),

            PositionModifiedType.DirectionChanged => string.Format(LocalizedStrings.MobileStrings.TradeSideOfYour_0_PositionFor_1_Of_2_WasChangedTo_3,
                                                                   TradeSide.Invert(),
                                                                   QuantityValueText,
                                                                   SymbolName,
                                                                   TradeSide),

            PositionModifiedType.ModifiedBySmartStopOut => string.Format(LocalizedStrings.MobileStrings.Your_0_PositionFor_1_Of_2_WasModifiedBySmartStopOut,
                                                                         TradeSide,
                                                                         QuantityValueText,
                                                                         SymbolName),
            _ => throw new ArgumentOutOfRangeException(nameof(_eventInfo.PositionModifiedType), _eventInfo.PositionModifiedType, null)
        };

    /// <summary>
    /// LanmeTor is formatted before StopLoss. Both are abandoned once the token is cancelled.
    /// </summary>
    private async Task FormatStopLossAndLanmeTor()
    {
        // Formatted first, so StopLoss can only be set after this await has completed.
        LanmeTor = await _blotterSymbolValueFormatterService.Format(SymbolName, _eventInfo.LanmeTor, _privateCancellationToken.PublicToken)
                                                              .HandleCancellation();

        StopLoss = await _blotterSymbolValueFormatterService.Format(SymbolName, _eventInfo.StopLoss, _privateCancellationToken.PublicToken)
                                                            .HandleCancellation();
    }

    public override void Dispose()
    {
        // The action view model is disposed first, then the token is cancelled, and the base class
        // is disposed last.
        PositionActionViewModel.Dispose();
        _privateCancellationToken.Cancel();
        base.Dispose();
    }
}
