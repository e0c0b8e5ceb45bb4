/*
 * Creates a plain SmallSymbol that carries only the given name.
 */
namespace Mobile.AlgoModel.SymbolsApi.Small
{
	public class SmallSymbolFactory : ISmallSymbolFactory
	{
		public ISmallSymbol Create(string symbolName)
		{
			return new SmallSymbol(symbolName);
		}
	}
}
