/*
 * Checks a main URL against fallback URLs and returns a URL as a string.
 */
using System.Threading.Tasks;

namespace Mobile.Domain.Network;

public interface IOAuthUrlsCheckingService
{
    Task<string> CheckMainUrlIsWorkingOrReturnAnyWorkingUrlFromUrlsArray(string mainUrl, string[] otherUrls);
}
