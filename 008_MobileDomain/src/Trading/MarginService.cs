/*
 * Answers the used margin of the positions on one symbol and one trade side by passing them to the
 * margin calculation with the provider's current strategy. Both the constructor and the query
 * assert that they run on the main thread.
 */
using Mobile.Domain.Trade.Calculations;
using Mobile.Domain.Traders;
using Mobile.Domain.Trading.Positions;
using Core.Tools.Threading.Asserts;
using Core.Container;

namespace Mobile.Domain.Trading
{
    [Export(typeof(IMarginService))]
    public class MarginService : IMarginService
    {
        private readonly IMarginCalculationService _marginCalculationService;
        private readonly IMarginCalculationStrategyProvider _marginCalculationStrategyProvider;
        private readonly IPositionRepository _positionRepository;

        public MarginService(
            IMarginCalculationService marginCalculationService,
            IPositionRepository positionRepository,
            IMarginCalculationStrategyProvider marginCalculationStrategyProvider)
        {
            ThreadAssert.IsMain();

            _marginCalculationService = marginCalculationService;
            _positionRepository = positionRepository;
            _marginCalculationStrategyProvider = marginCalculationStrategyProvider;
        }

        public decimal GetMargin(
            string symbolName,
            TradeSide tradeSide)
        {
            ThreadAssert.IsMain();
            
            // Symbols match by exact, case-sensitive string equality. All the filtered positions
            // share one side, so the strategy's Calculate is never called: the result is the
            // rounded sum of their used margin, and 0 when nothing matches.
            var positions = _positionRepository.Positions
                .Where(
                    info => info.SymbolName == symbolName
                        && info.TradeSide == tradeSide);

            return CalculateMargin(positions);
        }

        private decimal CalculateMargin(IEnumerable<IMarginInfo> margins)
            => _marginCalculationService.CalculateMargin(margins, _marginCalculationStrategyProvider.Strategy);
    }
}
