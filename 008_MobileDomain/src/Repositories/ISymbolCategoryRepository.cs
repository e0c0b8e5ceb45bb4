/*
 * Returns a symbol's category from a category id, symbol name and symbol id, or a default
 * category.
 */
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Symbols;
using System;

namespace Mobile.Domain.Repositories
{
    public interface ISymbolCategoryRepository : IDisposable, IReadyStatusProvider
    {
        ISymbolCategory GetCategoryByIdOrDefault(long categoryId, string symbolName, long symbolId);
    }
}
