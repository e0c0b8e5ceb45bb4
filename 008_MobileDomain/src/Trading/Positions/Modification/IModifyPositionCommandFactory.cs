/*
 * Declares one builder for each kind of position change: add size, partial close, market order to
 * a desired size and side, double, reverse and close. Every method takes the position and a method
 * name plus a VWAP mode and a nullable tolerance flag, and each returns an ITradeCommand. The
 * order of those last two parameters varies, but because one is an enum and the other bool?,
 * swapping two variables of those types does not compile.
 */
using Mobile.Domain.Sizes;
using Mobile.Domain.Trading.Commands;
using Mobile.Domain.Trading.Parameters;
using Mobile.Domain.Traders;

namespace Mobile.Domain.Trading.Positions.Modification
{
    public interface IModifyPositionCommandFactory
    {
        ITradeCommand AddSizeToPositionCommand(
            IPosition position,
            string methodName,
            Size size,
            VwapCalculationMode vwapCalculationMode,
            bool? checkTolerance);
        /// <summary>
        /// Here and in ClosePositionCommand the tolerance flag comes before the VWAP mode, the
        /// reverse of the other four builders.
        /// </summary>
        ITradeCommand CreatePartialClosePositionCommand(
            IPosition position,
            string methodName,
            Size sizeToClose,
            bool? checkTolerance,
            VwapCalculationMode vwapCalculationMode);
        /// <summary>
        /// This is the only builder that takes both a desired size and a trade side.
        /// </summary>
        ITradeCommand PositionMarketOrderCommand(
            IPosition position,
            string methodName,
            Size desiredSize,
            TradeSide tradeSide,
            VwapCalculationMode vwapCalculationMode,
            bool? checkTolerance);
        /// <summary>
        /// Double and reverse take no size, only the position.
        /// </summary>
        ITradeCommand DoublePositionCommand(
            IPosition position,
            string methodName,
            VwapCalculationMode vwapCalculationMode,
            bool? checkTolerance);
        ITradeCommand ReversePositionCommand(
            IPosition position,
            string methodName, 
            VwapCalculationMode vwapCalculationMode,
            bool? checkTolerance);
        ITradeCommand ClosePositionCommand(
            IPosition position,
            string methodName,
            bool? checkTolerance,
            VwapCalculationMode vwapCalculationMode);
    }
}
