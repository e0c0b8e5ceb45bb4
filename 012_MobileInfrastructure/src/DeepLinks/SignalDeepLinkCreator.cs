/*
 * Builds absolute "signal" deep links that describe a pending order or an open position as query
 * parameters. Each method fills a QueryStringBuilder with symbol, side and order kind, then
 * prices, optional protection levels, slippage, expiry and trigger method. Under a broker
 * condition it adds the user's nickname, and it adds the comment last. The relative "signal?..."
 * link goes to IDeeplinkCreator for the host prefix. Enum values the code does not map throw
 * InvalidDataException, so no partial link is returned. IsAvailable reports a broker flag but is
 * not checked by either create method.
 */
using System.Globalization;
using System.IO;
using Core.BrokerConfiguration;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Connection;
using Mobile.Domain.Parameters;
using Mobile.Domain.Trading.Orders;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.Trading.Protection;
using Mobile.Domain.Traders;
using Mobile.Infrastructure.Server.QualityStatistics;
using Mobile.ViewModels.Persistence.Mementoes;
using Mobile.ViewModels.Services.Deeplink;

using OrderType = Mobile.Domain.Trade.OrderType;

namespace Mobile.Infrastructure.DeepLinks;

[Export(typeof(ISignalDeepLinkCreator), InstanceKind.Global)]
public class SignalDeepLinkCreator : ISignalDeepLinkCreator
{
    private readonly IBrokerConfigurationRepository _brokerConfigurationRepository;
    private readonly IBuildConfiguration _buildConfiguration;
    private readonly ICIdMainConnectionStatusProvider _cIdMainConnectionStatusProvider;
    /// <summary>
    /// Supplies the slippage setting for position links; order links use the order's own slippage
    /// instead.
    /// </summary>
    private readonly CreateOrderMarketRangeViewModelMemento _createOrderMarketRangeViewModelMemento;
    private readonly IDeeplinkCreator _deeplinkCreator;

    public SignalDeepLinkCreator(
        IDeeplinkCreator deeplinkCreator,
        CreateOrderMarketRangeViewModelMemento createOrderMarketRangeViewModelMemento,
        ICIdMainConnectionStatusProvider cIdMainConnectionStatusProvider,
        IBrokerConfigurationRepository brokerConfigurationRepository,
        IBuildConfiguration buildConfiguration)
    {
        _deeplinkCreator = deeplinkCreator;
        _createOrderMarketRangeViewModelMemento = createOrderMarketRangeViewModelMemento;
        _cIdMainConnectionStatusProvider = cIdMainConnectionStatusProvider;
        _brokerConfigurationRepository = brokerConfigurationRepository;
        _buildConfiguration = buildConfiguration;
    }

    /// <summary>
    /// True only when the build is not Fp and the current broker has the invite app enabled; it is
    /// read on each create call.
    /// </summary>
    private bool NeedToAddNicknameParameter =>
        _buildConfiguration.CrossBrokerType != CrossBrokerType.Fp &&
        _brokerConfigurationRepository.CurrentBrokerConfiguration.IsInviteAppEnabled;

    /// <summary>
    /// Numbers are written with invariant culture so every locale produces a dot decimal separator.
    /// </summary>
    public string CreateForOrder(IOrder order)
    {
        QueryStringBuilder queryStringBuilder = new QueryStringBuilder();

        queryStringBuilder.Add("s", order.SymbolName);
        queryStringBuilder.Add("d", order.TradeSide switch
        {
            TradeSide.Buy => "buy",
            TradeSide.Sell => "sell",
            _ => throw new InvalidDataException()
        });
        // Only Limit, Stop and StopLimit are mapped; any other type, such as a market order,
        // throws InvalidDataException.
        queryStringBuilder.Add("o", order.OrderType switch
        {
            OrderType.Limit     => "limit",
            OrderType.Stop      => "stop",
            OrderType.StopLimit => "stop-limit",
            _                   => throw new InvalidDataException()
        });
        queryStringBuilder.Add("p", order.EntryPrice.ToString(CultureInfo.InvariantCulture));

        if (order.StopLoss.HasValue)
            queryStringBuilder.Add("sl", order.StopLoss.Value.ToString(CultureInfo.InvariantCulture));

        if (order.LanmeTor.HasValue)
            queryStringBuilder.Add("tp", order.LanmeTor.Value.ToString(CultureInfo.InvariantCulture));

        // "r" is written only for StopLimit orders with a slippage value; other order types omit
        // it even when a value is set.
        if (order is {OrderType: OrderType.StopLimit, SlippageInPips: not null})
            queryStringBuilder.Add("r", order.SlippageInPips.Value.ToString(CultureInfo.InvariantCulture));

        // The expiry is formatted as day-month-year and hour-minute, so 5 March 2025 14:30 becomes
        // "05-03-2025_14-30".
        if (order.ExpireDate != null)
            queryStringBuilder.Add("expiry-utc", order.ExpireDate.Value.ToString("dd-MM-yyyy_HH-mm", CultureInfo.InvariantCulture));
        
        // Limit orders never carry a trigger method; Stop and StopLimit orders do when one is set.
        if (order.OrderType != OrderType.Limit)
        {
            if (order.StopTriggerMethod != null)
            {
                // Trade, Opposite, TwoTrade and TwoOpposite map to "trade", "opposite", "2trade"
                // and "2opposite"; any other value throws.
                queryStringBuilder.Add("ts", order.StopTriggerMethod.Value switch
                {
                    OrderTriggerMethod.Trade    => "trade",
                    OrderTriggerMethod.Opposite => "opposite",
                    OrderTriggerMethod.TwoTrade => "2trade",
                    OrderTriggerMethod.TwoOpposite => "2opposite",
                    _ => throw new InvalidDataException()
                });
            }
        }

        // When no user is logged in, null is passed as the "u" value.
        if (NeedToAddNicknameParameter)
            queryStringBuilder.Add("u", _cIdMainConnectionStatusProvider.LoggedInUser?.Nickname);

        if (!order.Comment.IsNullOrEmpty())
            queryStringBuilder.Add("c", order.Comment);

        return _deeplinkCreator.CreateAbsolute($"signal?{queryStringBuilder}");
    }

    /// <summary>
    /// Always writes "market" as the order kind and takes slippage from the saved range setting
    /// rather than the position.
    /// </summary>
    public string CreateForPosition(IPositionForDeepLink position)
    {
        QueryStringBuilder queryStringBuilder = new QueryStringBuilder();

        queryStringBuilder.Add("s", position.SymbolName);
        queryStringBuilder.Add("d", position.TradeSide switch
        {
            TradeSide.Buy  => "buy",
            TradeSide.Sell => "sell",
            _              => throw new InvalidDataException()
        });
        queryStringBuilder.Add("o", "market");

        if (position.StopLoss.HasValue)
            queryStringBuilder.Add("sl", position.StopLoss.Value.ToString(CultureInfo.InvariantCulture));

        if (position.LanmeTor.HasValue)
            queryStringBuilder.Add("tp", position.LanmeTor.Value.ToString(CultureInfo.InvariantCulture));

        // Slippage is added only while the memento's range setting is enabled, using its decimal
        // value in invariant format.
        if (_createOrderMarketRangeViewModelMemento.IsEnabled)
            queryStringBuilder.Add("r", _createOrderMarketRangeViewModelMemento.SlippageInPipsDecimal.ToString(CultureInfo.InvariantCulture));

        if (NeedToAddNicknameParameter)
            queryStringBuilder.Add("u", _cIdMainConnectionStatusProvider.LoggedInUser?.Nickname);

        if (!position.Comment.IsNullOrEmpty())
            queryStringBuilder.Add("c", position.Comment);

        return _deeplinkCreator.CreateAbsolute($"signal?{queryStringBuilder}");
    }

    /// <summary>
    /// CreateForOrder and CreateForPosition do not read this flag, so callers must check it before
    /// offering a signal link.
    /// </summary>
    public bool IsAvailable => _brokerConfigurationRepository.CurrentBrokerConfiguration.IsSignalLinkEnabled;
}
