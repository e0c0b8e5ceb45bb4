using Mobile.Infrastructure.Server.Repositories.Symbols;

namespace Mobile.Infrastructure.Server.Symbol;

/// <summary>
/// Loads symbols by their chart-service alias rather than by id.
/// </summary>
public interface ISymbolByAutochartistAliasLoader : ISymbolLoader<string>
{
}
