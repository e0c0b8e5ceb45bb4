/*
 * Two-way error kind whose default is SymbolNotFound, value 0.
 */
namespace Mobile.Domain.Symbols
{
    public enum GetSymbolError
    {
        SymbolNotFound,
        Other
    }
}
