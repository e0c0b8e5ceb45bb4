/*
 * Stores and reads a default order size value for each symbol and DefaultOrderSizeGroup.
 */
using System;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;

namespace Mobile.ViewModels.Orders.Create.Persistence
{
    public interface INewOrdersPersistenceService
    {
        /// <summary>
        /// Follows the Try pattern: the result tells whether a stored value exists, and value
        /// should not be used when the result is false.
        /// </summary>
        bool TryGetDefaultValueFor(ISymbol symbol, DefaultOrderSizeGroup group, out Decimal value);
        void SetDefaultValue(ISymbol symbol, DefaultOrderSizeGroup group, Decimal value);
    }
}
