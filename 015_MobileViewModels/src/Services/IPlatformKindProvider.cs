/*
 * Reports the platform through boolean flags and returns platform strings for different request
 * kinds.
 */
namespace Mobile.ViewModels.Services;

public interface IPlatformKindProvider
{
    bool IsAndroid { get; }

    bool IsIos { get; }

    bool IsIos13OrAbove { get; }

    bool IsMac { get; }

    string GetStringForGetRequest();

    string GetStringForRequest();

    string GetStringForSessionDataRequest();
}
