/*
 * Abstract market-range memento holding an enabled flag and a pips slippage, which the constructor
 * sets to 5.
 */
using Mobile.Domain.Persistence;

namespace Mobile.ViewModels.Persistence.Mementoes
{
    public abstract class MarketRangeViewModelMemento : IRootMemento
    {
        protected MarketRangeViewModelMemento()
        {
            SlippageInPipsDecimal = 5;
        }

        public decimal SlippageInPipsDecimal { get; set; }

        public bool IsEnabled { get; set; }
    }
}
