/*
 * Cache of symbol ids as a long array, with set, clear and presence check.
 */
namespace Mobile.Infrastructure.Server.Connection.Server;

public interface IAuthRequestSubscribedToSymbolsCache
{
    long[] Symbols { get; }
    bool HasSymbols { get; }

    void SetCache( long[] symbols );
    void ClearCache();
}
