/*
 * Reports every filled order as an analytics event, named after the environment the trading
 * account belongs to. The constructor subscribes to the order repository's OrderFilled event and
 * Dispose removes that subscription. Each handled fill collects plant, broker, symbol, volume and
 * order type, adds a revenue figure only for live accounts, and passes the data to the base class,
 * which adds the user id and forwards it.
 */
using System;
using System.Collections.Generic;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Connection;
using Mobile.Domain.Parameters;
using Mobile.Domain.Trading.Orders;

namespace Mobile.Infrastructure.Analytic.CustomInAppEvents.EventHandlers
{
    [Export(typeof(ICustomInAppEventHandler))]
    public class OrderFilledCustomInAppEventHandler : CustomInAppEventHandlerBase, IDisposable
    {
        private const int RevenueDividerFromBrandIni = 40000;

        private readonly IBrokerConfigurationRepository _brokerConfigurationRepository;
        private readonly IOrderRepository _orderRepository;
        private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;

        public OrderFilledCustomInAppEventHandler(ILogEventService logEventService, ICIdMainConnectionStatusProvider cIdMainConnectionStatusProvider, IOrderRepository orderRepository, ITradingAccountInfoRepository tradingAccountInfoRepository, IBrokerConfigurationRepository brokerConfigurationRepository)
            : base(logEventService, cIdMainConnectionStatusProvider)
        {
            _orderRepository = orderRepository;
            _tradingAccountInfoRepository = tradingAccountInfoRepository;
            _brokerConfigurationRepository = brokerConfigurationRepository;

            _orderRepository.OrderFilled += OnOrderFilled;
        }

        private void OnOrderFilled(OrderFilledEventArgs eventArgs)
        {
            // Fills that arrive before account info is ready are dropped, because the event name
            // depends on the account type.
            if (!_tradingAccountInfoRepository.IsReady)
            {
                return;
            }

            var isLive = _tradingAccountInfoRepository.TradingAccountInfo.Type == EnvironmentType.Live;
            // Any account type other than Live is reported under the demo event name.
            var eventName = isLive ? "liveOrderFilled" : "demoOrderFilled";
            var order = eventArgs.Order;
            var volume = order.ExecutedSize.NotNull().Volume;

            var eventData = new Dictionary<string, string>
            {
                { "plant", _brokerConfigurationRepository.CurrentBrokerConfiguration.PlantId },
                { "brokerName", _brokerConfigurationRepository.CurrentBrokerConfiguration.ImmutableSimplifiedName },
                { "symbolName", order.SymbolName },
                { "volume", volume.ToString() },
                { "orderType", order.OrderType.ToString() },
            };

            // add revenue data for live environment only
            if (isLive)
            {
                // The decimal is formatted with the current culture, so the decimal separator
                // depends on device settings.
                eventData["revenue"] = GetRevenue(volume).ToString();
            }

            LogEvent(eventName, eventData);
        }

        private decimal GetRevenue(decimal volume)
        {
            var revenueDivider = RevenueDividerFromBrandIni;
            // Plain decimal division: a volume of 100000 gives 2.5, and a volume of 20000 gives
            // 0.5.
            return volume / revenueDivider;
        }

        public void Dispose()
        {
            _orderRepository.OrderFilled -= OnOrderFilled;
        }
    }
}
