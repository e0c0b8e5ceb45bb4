/*
 * Turns position modifications into trade commands by building the matching parameter object from
 * the position and handing it to ITradeCommandFactory. The market-order variants copy the
 * position's symbol, label and comment onto the new order, tying it to the existing position.
 * Every method sets CheckTolerance from its argument. Close and partial close use dedicated
 * parameter types that carry the position rather than an order side. The checkTolerance and
 * vwapCalculationMode arguments come in different orders across methods, so callers must match
 * each signature.
 */
using Core.Container;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.Domain.Traders;
using Mobile.Domain.Trading.Commands;
using Mobile.Domain.Trading.Parameters;

namespace Mobile.Domain.Trading.Positions.Modification
{
    [Export(typeof(IModifyPositionCommandFactory))]
    public class ModifyPositionCommandFactory : IModifyPositionCommandFactory
    {
        private readonly ITradeCommandFactory _tradeCommandFactory;

        public ModifyPositionCommandFactory(ITradeCommandFactory tradeCommandFactory)
        {
            _tradeCommandFactory = tradeCommandFactory;
        }

        /// <summary>
        /// Sends an order on the position's own side for the given size. That size is the amount to
        /// add, not the new total; IncreaseSizeModifyAction passes the difference.
        /// </summary>
        public ITradeCommand AddSizeToPositionCommand(IPosition position, string methodName, Size size, VwapCalculationMode vwapCalculationMode, bool? checkTolerance)
        {
            var symbol = position.Symbol;
            var param = new PositionMarketOrderParameter(methodName, position.TradeSide, symbol, size, position, vwapCalculationMode)
                        {
                            Label = position.Label,
                            Comment = position.Comment,
                            CheckTolerance = checkTolerance
                        };
            return _tradeCommandFactory.CreateMarketOrderCommand(param);
        }

        /// <summary>
        /// sizeToClose is passed as given; CloseModifyAction supplies the position's full current
        /// size here.
        /// </summary>
        public ITradeCommand CreatePartialClosePositionCommand(IPosition position, string methodName, Size sizeToClose, bool? checkTolerance,
                                                               VwapCalculationMode vwapCalculationMode)
        {
            var partialClosePositionParameter = new PartialClosePositionParameter(position, sizeToClose, methodName, vwapCalculationMode) { CheckTolerance = checkTolerance };
            return _tradeCommandFactory.PartialClosePositionCommand(partialClosePositionParameter);
        }

        /// <summary>
        /// Unlike AddSizeToPositionCommand, the side and size come from the caller, not from the
        /// position.
        /// </summary>
        public ITradeCommand PositionMarketOrderCommand(IPosition position, string methodName, Size desiredSize, TradeSide tradeSide, VwapCalculationMode vwapCalculationMode, bool? checkTolerance)
        {
            var symbol = position.Symbol;
            var param = new PositionMarketOrderParameter(methodName, tradeSide, symbol, desiredSize, position, vwapCalculationMode)
                        {
                            Label = position.Label,
                            Comment = position.Comment,
                            CheckTolerance = checkTolerance
                        };
            return _tradeCommandFactory.CreateMarketOrderCommand(param);
        }

        public ITradeCommand DoublePositionCommand(IPosition position, string methodName, VwapCalculationMode vwapCalculationMode, bool? checkTolerance)
        {
            // An order of the same size on the same side: a 2,000 position yields a 2,000 order.
            Size desiredSize = position.Size;
            ISymbol symbol = position.Symbol;
            var param = new DoubleMarketOrderParameter(methodName, position.TradeSide, symbol, desiredSize, position, vwapCalculationMode)
                        {
                            Label = position.Label,
                            Comment = position.Comment,
                            CheckTolerance = checkTolerance
                        };
            return _tradeCommandFactory.DoubleMarketOrderCommand(param);
        }

        public ITradeCommand ReversePositionCommand(IPosition position, string methodName, VwapCalculationMode vwapCalculationMode, bool? checkTolerance)
        {
            // Twice the current size on the inverted side: a 3,000 position produces a 6,000 order
            // in the opposite direction.
            var desiredSize = position.Size*2;
            ISymbol symbol = position.Symbol;
            var param = new ReverseMarketOrderParameter(methodName, position.TradeSide.Invert(), symbol, desiredSize, position, vwapCalculationMode)
                        {
                            Label = position.Label,
                            Comment = position.Comment,
                            CheckTolerance = checkTolerance
                        };
            return _tradeCommandFactory.ReverseMarketOrderCommand(param);
        }

        public ITradeCommand ClosePositionCommand(IPosition position, string methodName, bool? checkTolerance, VwapCalculationMode vwapCalculationMode)
        {
            // Takes no size argument, unlike the partial close above.
            var param = new ClosePositionParameter(position, methodName, vwapCalculationMode) { CheckTolerance = checkTolerance };
            return _tradeCommandFactory.ClosePositionCommand(param);
        }
    }
}
