/*
 * Provides default unit sizes by filling in the symbol-specific hooks of the shared default size
 * base class. It converts between stored decimal volumes and Size values using the symbol's lot
 * size.
 */
using System;
using Core.Container;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Orders.Create.Persistence;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Persistence
{
    [Export(InstanceKind.Singleton, typeof(IUnitDefaultSizeService))]
    public sealed class UnitDefaultSizeService : AbstractDefaultSizeService, IUnitDefaultSizeService
    {
        public UnitDefaultSizeService(INewOrdersVolumePersistenceService persistenceService)
            : base(persistenceService)
        {
        }
        /// <summary>
        /// The larger of the units minimum and the lot size. For example, a minimum of 1000 and a
        /// lot size of 100000 give 100000, so the default is never below one lot.
        /// </summary>
        protected override decimal GetDefaultSize(ISymbol symbolModel)
        {
            return Math.Max(GetConstraints(symbolModel).Min, symbolModel.LotSize);
        }

        protected override ISizeConstraints GetConstraints(ISymbol symbolModel)
        {
            return symbolModel.UnitsConstraints;
        }

        /// <summary>
        /// The symbol's lot size goes into the Size, so the same stored volume can turn into
        /// different sizes for different symbols.
        /// </summary>
        protected override Size FromValueToSize(decimal value, ISymbol symbolModel)
        {
            return Size.FromVolume(value, symbolModel.LotSize);
        }

        protected override decimal FromSizeToValue(Size size)
        {
            return size.Volume;
        }
    }
}
