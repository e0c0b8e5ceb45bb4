/*
 * Lifetime-scoped factory for a position's protection details view model. The services stored at
 * construction are shared by every view model it creates. Each Create call supplies the
 * protection, its editable price source and the entry-price source. The formatted-profit factory
 * is passed on as a factory rather than as a built source.
 */
using Core.Container;
using Mobile.Domain.Protection;
using Mobile.Domain.Trade.Calculations;
using Mobile.ViewModels.Chart.Services;
using Mobile.ViewModels.Chart.Trades.Positions.Protection.Details;
using Mobile.ViewModels.Commands.Async.Factories;
using Mobile.ViewModels.Localization;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Services.QuickTrade;

namespace Mobile.ViewModels.Chart.Trades.Positions.Protection;

[Export(InstanceKind.PerLifetimeScope, typeof(IPositionProtectionDetailsViewModelFactory))]
public class PositionProtectionDetailsViewModelFactory : IPositionProtectionDetailsViewModelFactory
{
    /// <summary>
    /// Each of these fields is passed unchanged to every created view model.
    /// </summary>
    private readonly IAsyncMobileRelayCommandFactory _asyncMobileRelayCommandFactory;
    private readonly IDialogService _dialogService;
    private readonly IProtectionProfitFormattedWithPrefixValueSourceFactory _formattedProtectionProfitValueSourceFactory;
    private readonly IPipsCalculationService _pipsCalculationService;
    private readonly IPipsFormatService _pipsFormatService;
    private readonly IQuickTradeService _quickTradeService;

    public PositionProtectionDetailsViewModelFactory(
      IProtectionProfitFormattedWithPrefixValueSourceFactory formattedProtectionProfitValueSourceFactory,
      IDialogService dialogService,
      IBrokerSpecificStringsProvider brokerSpecificStringsProvider,
      IPipsCalculationService pipsCalculationService,
      IPipsFormatService pipsFormatService,
      IQuickTradeService quickTradeService,
      IAsyncMobileRelayCommandFactory asyncMobileRelayCommandFactory)
    {
        _formattedProtectionProfitValueSourceFactory = formattedProtectionProfitValueSourceFactory;
        _dialogService = dialogService;
        _pipsCalculationService = pipsCalculationService;
        _pipsFormatService = pipsFormatService;
        _quickTradeService = quickTradeService;
        _asyncMobileRelayCommandFactory = asyncMobileRelayCommandFactory;
    }

    /// <summary>
    /// Arguments are passed by position, so their order here must match the details view model's
    /// constructor. Every call yields a new instance, and nothing is cached.
    /// </summary>
    public IProtectionDetailsViewModel Create(IPositionProtection protection,
      IProtectionPriceValueSource protectionPriceValueSource,
      IEntryPriceValidatableValueSource entryPriceValidatableValueSource)
    {
        return new PositionProtectionDetailsViewModel(
          protection,
          _formattedProtectionProfitValueSourceFactory,
          _dialogService,
          protectionPriceValueSource,
          _pipsCalculationService,
          _pipsFormatService,
          _quickTradeService,
          _asyncMobileRelayCommandFactory,
          entryPriceValidatableValueSource);
    }
}
