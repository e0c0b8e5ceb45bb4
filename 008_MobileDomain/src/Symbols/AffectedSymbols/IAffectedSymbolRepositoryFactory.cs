/*
 * Builds an IAffectedSymbolRepository for the given currency string.
 */
namespace Mobile.Domain.Symbols.AffectedSymbols
{
    public interface IAffectedSymbolRepositoryFactory
    {
        IAffectedSymbolRepository Create(string currency);
    }
}
