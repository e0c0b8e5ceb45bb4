/*
 * Declares a trading position, open or closed, combining the calculation, deep-link and
 * update-notification contracts with disposal. Data comes in three ways: UpdateCalculatedValues
 * takes derived values and profits, Update merges another position, and two setters push a
 * trailing stop price and used margin. Listeners get ProfitChanged and SpotPriceChanged, and
 * Updated and Recalculated, which pass the position.
 */
using System;
using System.Collections.Generic;
using Mobile.Domain.Application.Events.Simple;
using Mobile.Domain.Deals;
using Mobile.Domain.Equality;
using Mobile.Domain.Instrumentation;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Trade;
using Mobile.Domain.Trade.Calculations;
using Mobile.Domain.Symbols.Trend;
using Mobile.Domain.Trading.Protection;

namespace Mobile.Domain.Trading.Positions
{
    public interface IPosition : INotifyUpdatedEvent, IDisposable, IPositionForCalculation, IPositionForDeepLink
    {
        ProfitSign NetProfitSign { get; }
        decimal? Pips { get; }

        DateTime UtcLastUpdateTime { get; }
        decimal Quantity { get; }
        string Channel { get; }
        List<AdditionalChannel> AdditionalChannel { get; }
        string Label { get; }
        DateTime OpenTime { get; }
        DateTime? CloseTime { get; }
        PositionStatus Status { get; }
        ISymbol Symbol { get; }
        bool IsStopLossTrailing { get; }
        OrderTriggerMethod? StopLossTriggerMethod { get; }
        bool IsGuaranteedStopLoss { get; }
        event Action ProfitChanged;
        event Action<IPosition> Updated;
        event Action<IPosition> Recalculated;
        void UpdateCalculatedValues(IPositionCalculatedValues positionCalculatedValues, IPositionProfits profits);
        /// <summary>
        /// The result is a flags value, so callers test its bits: a result of 3 is
        /// TradeSide|Volume, and (result &amp; PositionUpdatedFieldsEnum.Volume) != 0 is then true.
        /// </summary>
        PositionUpdatedFieldsEnum Update(IPosition position);
        void UpdateTrailingStopLoss(decimal stopPrice);
        void UpdateUsedMargin(decimal usedMargin);
        event Action SpotPriceChanged;
    }
}
