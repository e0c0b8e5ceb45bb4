/*
 * Backs the action sheet for the chart's selected signal. A trading data provider is built from
 * the target context and handed to a trade view model that confirms single taps. That trade view
 * model is activated at once, so quotes exist from the start. TargetChanged and TargetUpdated both
 * end in OnTargetChanged, which re-evaluates the details command and raises every property,
 * because each text property is computed from the current target on read. The details and settings
 * commands push new screens built from the same contexts.
 */
using System;
using Core.Binding.Core;
using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.Extensions;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trading.Signals.Common;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Targets.Common.Context;
using Mobile.ViewModels.Chart.Targets.Common.Trade;
using Mobile.ViewModels.Chart.Targets.Common.Trade.DataProvider;
using Mobile.ViewModels.Chart.Targets.TradingCentral.Details;
using Mobile.ViewModels.Chart.Targets.TradingCentral.Settings;
using Mobile.ViewModels.Chart.Targets.TradingCentral.Trade.DataProvider;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Extensions;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Services.Navigation.CloseScreen;

namespace Mobile.ViewModels.Chart.Targets.TradingCentral.ChartSheet;

/// <summary>
/// The target sheet's content for the signal of the target context (the chart's selected signal): it follows the
/// context, trades on the chart's symbol with the signal's protections, and opens the signal's details and the
/// target settings over the chart. It owns its trade view model and data provider; the context stays the caller's.
/// </summary>
[Export(InstanceKind.InstancePerDependency, typeof(ITargetActionSheetContentViewModel))]
public sealed class TargetActionSheetContentViewModel : ViewModel, ITargetActionSheetContentViewModel
{
    /// <summary>
    /// Passed to the trade view model, which sends it with every trade made from this sheet.
    /// </summary>
    public const string AnalyticSource = "target_ActionSheet";

    private readonly ISymbolContext _symbolContext;
    private readonly ITargetContext<ITradingCentralTarget> _targetContext;
    private readonly ITargetTradingDataProvider _targetTradingDataProvider;
    private readonly IUserTimeStringWithOffsetProvider _userTimeStringWithOffsetProvider;

    public TargetActionSheetContentViewModel(ISymbolContext symbolContext,
        ITargetContext<ITradingCentralTarget> targetContext,
        ICloseScreenService closeScreenService,
        ITargetTradeViewModelFactory targetTradeViewModelFactory,
        ITradingCentralTargetTradingDataProviderFactory targetTradingDataProviderFactory,
        IUserTimeStringWithOffsetProvider userTimeStringWithOffsetProvider,
        INavigationService navigationService,
        IMobileRelayCommandFactory mobileRelayCommandFactory,
        Func<ISymbolContext, ITargetContext<ITradingCentralTarget>, TradingCentralTargetDetailsViewModel> detailsViewModelFactory,
        Func<ISymbol, ITargetSettingsViewModel> settingsViewModelFactory)
    {
        _symbolContext = symbolContext;
        _targetContext = targetContext;
        _userTimeStringWithOffsetProvider = userTimeStringWithOffsetProvider;
        // The provider must exist before the trade view model that subscribes to it. Dispose
        // releases it after that view model for the same reason.
        _targetTradingDataProvider = targetTradingDataProviderFactory.Create(targetContext);
        TradeViewModel = targetTradeViewModelFactory.Create(symbolContext, _targetTradingDataProvider, closeScreenService,
            TapTradeMode.WithConfirmation, AnalyticSource, MobileStrings.TradingCentral);
        TradeViewModel.Activate();
        ShowDetailsCommand = mobileRelayCommandFactory.Create(
            () => navigationService.Push(detailsViewModelFactory(symbolContext, targetContext)), () => Target != null);
        ShowSettingsCommand = mobileRelayCommandFactory.Create(
            () => navigationService.Push(settingsViewModelFactory(symbolContext.Value)), () => symbolContext.Value != null);

        _targetContext.TargetChanged += OnTargetChanged;
        _targetContext.TargetUpdated += OnTargetChanged;
    }

    public IMobileCommand ShowDetailsCommand { get; }

    public IMobileCommand ShowSettingsCommand { get; }

    public string TargetTermString => Target?.Term.ToDisplayString() ?? string.Empty;

    /// <summary>
    /// Example: a target price plus a symbol gives the name and the price formatted with the
    /// symbol's digits, joined by the dash format. With no price only the name shows, and with no
    /// symbol the result is empty.
    /// </summary>
    public string SymbolNameAndTargetPrice => Target?.TargetPrice is { } price && _symbolContext.Value is { } symbol
        ? string.Format(MobileStrings.TwoStringsDividedByDash, symbol.Name, price.ToQuote(symbol.DigitsInfo).GetFormattedPrice())
        : _symbolContext.Value?.Name ?? string.Empty;

    /// <summary>
    /// Uses the details screen's format, so both screens show the publish time alike.
    /// </summary>
    public string UserDateTimeString => Target is { } target
        ? _userTimeStringWithOffsetProvider.Get(target.UtcPublishTime, TradingCentralTargetDetailsViewModel.PublishTimeFormat)
        : string.Empty;

    public ITargetTradeViewModel TradeViewModel { get; }

    /// <summary>
    /// Read on every access, so each property reflects whatever target the context holds now.
    /// </summary>
    private ITradingCentralTarget Target => _targetContext.Target;

    private void OnTargetChanged()
    {
        ShowDetailsCommand.RaiseCanExecuteChanged();
        // Everything is raised because every exposed text depends on the target.
        RaiseAllPropertiesChanged();
    }

    public override void Dispose()
    {
        _targetContext.TargetChanged -= OnTargetChanged;
        _targetContext.TargetUpdated -= OnTargetChanged;
        ShowDetailsCommand.Dispose();
        ShowSettingsCommand.Dispose();
        TradeViewModel.Dispose();
        _targetTradingDataProvider.Dispose();
        base.Dispose();
    }
}
