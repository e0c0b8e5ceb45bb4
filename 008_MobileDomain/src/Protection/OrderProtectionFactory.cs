/*
 * Builds stop-loss and LanmeTor protection for an order from a raw value, choosing the form by the
 * order's ProtectionPriceMode. In Price mode the value is used as an absolute price. In any other
 * mode it is first turned into a pip distance from the order's entry price by
 * IProtectionProfitService, using the trade side and the symbol's digit info. The order-only
 * overloads read the value from the order itself and then follow the same path.
 */
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Protection.ProtectionProfit;
using Mobile.Domain.Trading.Orders;
using StrongInject;

namespace Mobile.Domain.Protection
{
    [Export(typeof(IOrderProtectionFactory))]
    public class OrderProtectionFactory : IOrderProtectionFactory
    {
        private readonly ILanmeTorProtectionFactory _lanmeTorProtectionFactory;
        private readonly IProtectionProfitService _protectionProfitService;

        public OrderProtectionFactory(
            IProtectionProfitService protectionProfitService,
            ILanmeTorProtectionFactory lanmeTorProtectionFactory)
        {
            _protectionProfitService = protectionProfitService;
            _lanmeTorProtectionFactory = lanmeTorProtectionFactory;
        }

        public IStopLoss CreateStopLoss(decimal? stopLoss, IOrder order)
        {
            if (stopLoss == null)
            {
                return null;
            }

            // Falls back to the enum default when the order has no trigger method, so neither
            // TryCreate call can throw for a missing method.
            var stopLossTriggerMethod = order.StopLossTriggerMethod ?? default;
            if (order.ProtectionPriceMode == ProtectionMode.Price)
            {
                return AbsoluteStopLoss.TryCreate(stopLoss, stopLossTriggerMethod, order.IsStopLossTrailing, order.IsGuaranteedStopLoss);
            }

            // The conversion goes through double, and the resulting pip distance is passed through
            // ToAbsDecimal before the relative stop loss is built.
            var newRelativeStopLoss = _protectionProfitService.CalculatePips((double?) stopLoss, (double) order.EntryPrice, order.TradeSide, order.Symbol.DigitsInfo).ToAbsDecimal();
            return RelativeStopLoss.TryCreate(newRelativeStopLoss, stopLossTriggerMethod, order.IsStopLossTrailing, order.IsGuaranteedStopLoss);
        }

        public IStopLoss CreateStopLoss(IOrder order)
        {
            return CreateStopLoss(order.StopLoss, order);
        }

        /// <summary>
        /// A null value returns null without looking at the order. In Price mode the raw value goes
        /// straight to the absolute LanmeTor factory.
        /// </summary>
        public LanmeTorProtection? CreateLanmeTor(decimal? lanmeTor, IOrder order)
        {
            if (lanmeTor == null)
            {
                return null;
            }

            decimal relativeValue;
            if (order.ProtectionPriceMode == ProtectionMode.Price)
            {
                return _lanmeTorProtectionFactory.CreateFromAbsoluteLanmeTor(lanmeTor);
            }

            relativeValue = _protectionProfitService.CalculatePips((double?) lanmeTor, (double) order.EntryPrice, order.TradeSide, order.Symbol.DigitsInfo);
            return _lanmeTorProtectionFactory.CreateFromRelativeLanmeTor(relativeValue);
        }

        public LanmeTorProtection? CreateLanmeTor(IOrder order)
        {
            return CreateLanmeTor(order.LanmeTor, order);
        }
    }
}
