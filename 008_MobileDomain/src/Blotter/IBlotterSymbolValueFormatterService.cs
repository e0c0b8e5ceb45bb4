/*
 * Asynchronously formats a nullable value for a named symbol into a string, with cancellation.
 */
using System.Threading.Tasks;
using Core.Tools.Cancellation;

namespace Mobile.Domain.Blotter
{
    public interface IBlotterSymbolValueFormatterService
    {
        Task<string> Format(string symbolName, double? value, IPublicCancellationToken cancellationToken);
    }
}
