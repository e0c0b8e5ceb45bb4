/*
 * Shares a link for a symbol, given the symbol's name.
 */
using System.Threading.Tasks;

namespace Mobile.ViewModels.Services;

public interface ISymbolShareLinkService
{
    Task Share(string symbolName);
}
