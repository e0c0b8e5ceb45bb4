/*
 * Checks whether a stop loss or a LanmeTor protection matches the one an order already carries. It
 * rebuilds the order's own protection through the injected factory, then compares the two objects.
 */
using Core.Container;
using Mobile.Domain.Protection;
using Mobile.Domain.Trading.Orders;

namespace Mobile.Infrastructure.Server.Trading.Protection
{
    [Export(typeof(ICompareProtectionService))]
    public class CompareProtectionService : ICompareProtectionService
    {
        private readonly IOrderProtectionFactory _orderProtectionFactory;

        public CompareProtectionService(IOrderProtectionFactory orderProtectionFactory)
        {
            _orderProtectionFactory = orderProtectionFactory;
        }

        public bool IsStopLossEqual(IStopLoss stopLossToCompare, IOrder order)
        {
            var stopLossInOrder = _orderProtectionFactory.CreateStopLoss(order);
            
            // Static object.Equals treats two nulls as equal and one null as unequal. Otherwise
            // the answer depends on how the factory's returned type implements Equals.
            return Equals(stopLossInOrder, stopLossToCompare);
        }

        public bool IsLanmeTorEqual(LanmeTorProtection? lanmeTor, IOrder order)
        {
            var lanmeTorInOrder = _orderProtectionFactory.CreateLanmeTor(order);
            
            return Equals(lanmeTorInOrder, lanmeTor);
        }
    }
}
