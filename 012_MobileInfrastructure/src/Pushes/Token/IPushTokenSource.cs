/*
 * Fetches the current push token asynchronously as a string.
 */
using System.Threading.Tasks;

namespace Mobile.Infrastructure.Pushes.Token
{
    public interface IPushTokenSource
    {
        Task<string> GetTokenAsync();
    }
}
