using System.Threading.Tasks;
using Mobile.Domain.Symbols;

namespace Mobile.ViewModels.Apps.TradeApp.FindSymbol;

public interface IFindSymbolService
{
	/// <summary>
	/// Opens the symbol search and completes with the symbol the user picked, or null when the
	/// search was closed without a choice.
	/// </summary>
	Task<ILightSymbol?> FindSymbolAsync();
}
