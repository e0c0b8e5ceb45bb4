/*
 * Builds per-dependency value sources that give the distance between the current market and a
 * position's stop loss or LanmeTor price. If the position has no such price, the method returns
 * one shared constant source holding null. Otherwise it asks IOrderValuesFactory for a
 * current-distance source for the position's symbol. That request passes the inverted trade side,
 * which is the side of the order that ends the position.
 */
using Mobile.Domain.Trade;
using Mobile.Domain.Traders;
using Mobile.Domain.Trading.Protection;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.ValueSources.Orders;
using Core.Container;
using Mobile.Domain.Trading.Positions;

namespace Mobile.ViewModels.Positions
{
	[Export(ImplementingType = typeof(IPositionValuesFactory))]
	public sealed class PositionValuesFactory : IPositionValuesFactory
	{
		private readonly IOrderValuesFactory _orderValuesFactory;
		/// <summary>
		/// The same instance goes to every caller whose position lacks the price, and only this
		/// factory's Dispose disposes it.
		/// </summary>
		private readonly ConstantValueSource<decimal?> _nullValueSource = new ConstantValueSource<decimal?>(null);

		public PositionValuesFactory(IOrderValuesFactory orderValuesFactory)
		{
			_orderValuesFactory = orderValuesFactory;
		}

		public IValueSourcePerDependency<decimal?> CreateStopLossDistanceValue(IPosition position)
		{
			if (position.StopLoss is null)
			{
				return _nullValueSource;
			}

			var endTradeSide = position.TradeSide.Invert();

			return _orderValuesFactory.CreateCurrentDistanceValue(
				position.Symbol, endTradeSide, position.StopLoss.Value, position.StopLossTriggerMethod);
		}

		public IValueSourcePerDependency<decimal?> CreateLanmeTorDistanceValue(IPosition position)
		{
			if (position.LanmeTor is null)
			{
				return _nullValueSource;
			}

			var endTradeSide = position.TradeSide.Invert();

			return _orderValuesFactory.CreateCurrentDistanceValue(
				position.Symbol, endTradeSide, position.LanmeTor.Value, OrderTriggerMethod.Last);
		}

		public void Dispose()
		{
			_nullValueSource.Dispose();
		}
	}
}
