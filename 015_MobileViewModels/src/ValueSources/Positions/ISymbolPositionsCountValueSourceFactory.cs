/*
 * Creates a position count source for one symbol, chosen by its name.
 */
namespace Mobile.ViewModels.ValueSources.Positions;

public interface ISymbolPositionsCountValueSourceFactory
{
    IPositionsCountValueSource Create(string symbolName);
}
