/*
 * Provides default stake sizes by filling in the symbol-specific hooks of the shared default size
 * base class. Stake values are read and written through the stake persistence service given to the
 * base class.
 */
using Core.Container;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Persistence
{
    [Export(InstanceKind.Singleton, typeof(IStakeDefaultSizeService))]
    public sealed class StakeDefaultSizeService : AbstractDefaultSizeService, IStakeDefaultSizeService
    {
        public StakeDefaultSizeService(INewOrdersStakePersistenceService persistenceService)
            : base(persistenceService)
        {
        }

        /// <summary>
        /// The minimum stake times 100. For example, a minimum of 0.5 gives a default of 50.
        /// </summary>
        protected override decimal GetDefaultSize(ISymbol symbolModel)
        {
            return GetConstraints(symbolModel).Min * 100m;
        }

        protected override ISizeConstraints GetConstraints(ISymbol symbolModel)
        {
            return symbolModel.StakeConstraints;
        }

        /// <summary>
        /// Stakes need no lot size, so the symbol is not used when building the Size.
        /// </summary>
        protected override Size FromValueToSize(decimal value, ISymbol symbolModel)
        {
            return Size.FromStake(value);
        }

        protected override decimal FromSizeToValue(Size size)
        {
            return size.Stake;
        }
    }
}
