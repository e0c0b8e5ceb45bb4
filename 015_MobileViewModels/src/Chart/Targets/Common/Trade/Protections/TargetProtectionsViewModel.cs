/*
 * Backs the protection switches of a trade opened from a signal. It builds stop-loss and LanmeTor
 * value sources for the symbol and trade side, plus a guaranteed stop-loss allowed source and a
 * state source built on it, and wraps that state as a thread-safe view model. Any invalidation of
 * either price source, or any change in the trading data provider, raises change for every
 * property, because almost all of them are computed from those prices on read. Dispose removes the
 * subscriptions first and then releases everything it built, each part before the source it was
 * made from.
 */
using System;
using Core.Binding.Core;
using Mobile.Domain.Context;
using Mobile.Domain.Traders;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Targets.Common.Trade.DataProvider;
using Mobile.ViewModels.Chart.Targets.Common.Trade.Protections.ValueSources;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Controls.Alerts;
using Mobile.ViewModels.Controls.Protection.StopLoss;
using Mobile.ViewModels.ValueSources.Threading;

namespace Mobile.ViewModels.Chart.Targets.Common.Trade.Protections;

/// <summary>
/// The protections of a trade on a signal: the stop loss at the signal's pivot and the take profit at its target,
/// each moved to the closest valid price of the trade side (then marked corrected), both checked while the signal
/// gives them; the guaranteed stop loss as the symbol allows it.
/// </summary>
public sealed class TargetProtectionsViewModel : ViewModel, ITargetProtectionsViewModel
{
    private readonly ITargetTradingDataProvider _targetTradingDataProvider;
    private readonly ITargetStopLossValueSource _stopLoss;
    private readonly ITargetLanmeTorValueSource _lanmeTor;
    private readonly IIsGuaranteedStopLossAllowedValueSource _isGuaranteedStopLossAllowed;
    private readonly IGuaranteedStopLossStateValueSource _guaranteedStopLossState;
    private readonly ISymbolContext _symbolContext;
    /// <summary>
    /// The stored choices start checked for stop loss and LanmeTor and unchecked for the guaranteed
    /// stop loss; the public getters combine them with availability, so a choice survives while its
    /// price is missing.
    /// </summary>
    private bool _isStopLossChecked = true;
    private bool _isLanmeTorChecked = true;
    private bool _isGuaranteedStopLossChecked;

    public TargetProtectionsViewModel(ISymbolContext symbolContext, IContext<TradeSide> tradeSideContext,
        ITargetTradingDataProvider targetTradingDataProvider,
        ITargetProtectionValueSourceFactory protectionValueSourceFactory,
        Func<ISymbolContext, IIsGuaranteedStopLossAllowedValueSource> isGuaranteedStopLossAllowedFactory,
        IGuaranteedStopLossStateValueSourceFactory guaranteedStopLossStateFactory,
        IMobileRelayCommandFactory mobileRelayCommandFactory,
        IAlertMessageService alertMessageService)
    {
        _symbolContext = symbolContext;
        _targetTradingDataProvider = targetTradingDataProvider;
        _stopLoss = protectionValueSourceFactory.CreateStopLoss(symbolContext, tradeSideContext, targetTradingDataProvider);
        _lanmeTor = protectionValueSourceFactory.CreateLanmeTor(symbolContext, tradeSideContext, targetTradingDataProvider);
        _isGuaranteedStopLossAllowed = isGuaranteedStopLossAllowedFactory(symbolContext);
        _guaranteedStopLossState = guaranteedStopLossStateFactory.Create(_isGuaranteedStopLossAllowed);
        GuaranteedStopLossStateViewModel = _guaranteedStopLossState.ToThreadSafeViewModel();
        // Both warning commands show the same alert saying the value was moved to the closest
        // valid one.
        StopLossWarningCommand = mobileRelayCommandFactory.Create(() => alertMessageService.ShowAlert(MobileStrings.AdjustedToClosestValidValue));
        LanmeTorWarningCommand = mobileRelayCommandFactory.Create(() => alertMessageService.ShowAlert(MobileStrings.AdjustedToClosestValidValue));

        _stopLoss.Invalidated += RaiseAllPropertiesChanged;
        _lanmeTor.Invalidated += RaiseAllPropertiesChanged;
        _targetTradingDataProvider.Changed += RaiseAllPropertiesChanged;
    }

    public bool IsStopLossChecked
    {
        // Example: a stored true with no stop-loss price reads false, then reads true again once a
        // price arrives, without the setter being called.
        get => _isStopLossChecked && IsStopLossSwitchEnabled;
        set => SetProperty(ref _isStopLossChecked, value);
    }

    public bool IsLanmeTorChecked
    {
        get => _isLanmeTorChecked && IsLanmeTorSwitchEnabled;
        set => SetProperty(ref _isLanmeTorChecked, value);
    }

    public bool IsGuaranteedStopLossChecked
    {
        // Reads true only while the guaranteed stop-loss state is Enabled, whatever value was set.
        get => _isGuaranteedStopLossChecked && GuaranteedStopLossStateViewModel.Value == GuaranteedStopLossState.Enabled;
        set
        {
            // The subtitle's visibility follows this property, so its change is raised only when
            // the stored value really changed.
            if (SetProperty(ref _isGuaranteedStopLossChecked, value))
            {
                RaisePropertyChanged(nameof(IsGuaranteedStopLossSubtitleVisible));
            }
        }
    }

    public bool IsStopLossSwitchEnabled => StopLossPrice.HasValue;

    public bool IsLanmeTorSwitchEnabled => LanmeTorPrice.HasValue;

    public IThreadSafeValueSourceViewModel<GuaranteedStopLossState> GuaranteedStopLossStateViewModel { get; }

    public string StopLossTitle => MobileStrings.StopLoss;

    public string LanmeTorTitle => MobileStrings.LanmeTor;

    public string StopLossSubtitle => StopLossPrice is { } price ? string.Format(MobileStrings.Targets_SetStopLossAt_0, price) : string.Empty;

    public string LanmeTorSubtitle => LanmeTorPrice is { } price ? string.Format(MobileStrings.Targets_SetLanmeTorAt_0, price) : string.Empty;

    public string GuaranteedStopLossSubtitle => _symbolContext.Value is { } symbol
        ? $"{MobileStrings.SymbolInfo_MinGuaranteedStopLossDistancePips}: {symbol.MinGuaranteedStopLossDistance}"
        : string.Empty;

    public bool IsGuaranteedStopLossSubtitleVisible => IsGuaranteedStopLossChecked;

    /// <summary>
    /// Example: pivot 1.1000 and stop loss 1.0995 give true; with no stop loss it is false; with no
    /// pivot but a stop loss, the lifted != also gives true.
    /// </summary>
    public bool IsCorrectedStopLoss => StopLossPrice.HasValue && StopLossPrice != _targetTradingDataProvider.PivotPrice;

    /// <summary>
    /// Same test as IsCorrectedStopLoss, made against the provider's TargetPrice.
    /// </summary>
    public bool IsCorrectedLanmeTor => LanmeTorPrice.HasValue && LanmeTorPrice != _targetTradingDataProvider.TargetPrice;

    public IMobileCommand StopLossWarningCommand { get; }

    public IMobileCommand LanmeTorWarningCommand { get; }

    /// <summary>
    /// The stop loss and take profit prices that the signal gives for the trade side, null without them.
    /// </summary>
    public decimal? StopLossPrice => _stopLoss.Value;

    /// <summary>
    /// Read through the value source on every get; the switch-enabled, subtitle and corrected
    /// properties are all derived from these two values.
    /// </summary>
    public decimal? LanmeTorPrice => _lanmeTor.Value;

    public override void Dispose()
    {
        // Unsubscribing first stops invalidations from raising property changes on a view model
        // that is being torn down.
        _stopLoss.Invalidated -= RaiseAllPropertiesChanged;
        _lanmeTor.Invalidated -= RaiseAllPropertiesChanged;
        _targetTradingDataProvider.Changed -= RaiseAllPropertiesChanged;
        StopLossWarningCommand.Dispose();
        LanmeTorWarningCommand.Dispose();
        // The thread-safe view model wraps the state source, and the state source was built from
        // the allowed source, so they are disposed in that order.
        GuaranteedStopLossStateViewModel.Dispose();
        _guaranteedStopLossState.Dispose();
        _isGuaranteedStopLossAllowed.Dispose();
        _stopLoss.Dispose();
        _lanmeTor.Dispose();
        base.Dispose();
    }
}
