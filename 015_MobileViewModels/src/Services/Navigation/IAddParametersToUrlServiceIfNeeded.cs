/*
 * Adds name and value pairs to a URL; one form accepts and may return null, one keeps the URL
 * untrimmed, one adds auth token and theme.
 */
using System;

namespace Mobile.ViewModels.Services.Navigation;

public interface IAddParametersToUrlServiceIfNeeded
{
    string? AddParameters(string? url, params (string Name, string Value)[] additionalParameters);
    string AddParametersWithoutTrimmingUrl(string url, params (string Name, string Value)[] additionalParameters);
    string AddAuthTokenAndThemeParameters(string url, string oneTimeAuthToken = null, long? traderLogin = null);
}
