/*
 * Builds query strings by appending name=value pairs to a URL, using "?" before the first
 * parameter and "&" before each later one. AddParameters strips trailing slashes and then hands
 * over to AddParametersWithoutTrimmingUrl. AddAuthTokenAndThemeParameters does the same trimming
 * and then appends token, account, source and theme. Every path ends in the private AddParameter,
 * and a ref flag carries across calls whether the URL already has a query part.
 */
#nullable enable
using System;
using Core.Container;
using Mobile.Domain.Application.Themes;

namespace Mobile.ViewModels.Services.Navigation;

/// <inheritdoc />
[Export(typeof(IAddParametersToUrlServiceIfNeeded))]
public sealed class AddParametersToUrlServiceIfNeeded : IAddParametersToUrlServiceIfNeeded
{
    private readonly IPlatformKindProvider _platformKindProvider;
    private readonly IThemeProvider _themeProvider;

    public AddParametersToUrlServiceIfNeeded(IThemeProvider themeProvider, IPlatformKindProvider platformKindProvider)
    {
        _themeProvider = themeProvider;
        _platformKindProvider = platformKindProvider;
    }

    public string? AddParameters(string? url, params (string Name, string Value)[] additionalParameters)
    {
        if (url == null)
        {
            return null;
        }
        if (url.EndsWith("/", StringComparison.InvariantCulture))
        {
            url = url.TrimEnd('/');
        }
        return AddParametersWithoutTrimmingUrl(url, additionalParameters);
    }

    public string AddParametersWithoutTrimmingUrl(string url, params (string Name, string Value)[] additionalParameters)
    {
        // The flag is computed once from the incoming URL, and AddParameter then keeps it up to
        // date. For example, "a?x=1" plus ("b","2") gives "a?x=1&b=2", and "a" plus
        // ("b","2"),("c","3") gives "a?b=2&c=3". With no parameters the URL comes back unchanged.
        var containsParameters = url.Contains("?", StringComparison.InvariantCulture);
        foreach (var (name, value) in additionalParameters)
        {
            url = AddParameter(url, name, value, ref containsParameters);
        }
        return url;
    }

    public string AddAuthTokenAndThemeParameters(string url, string oneTimeAuthToken, long? traderLogin = null)
    {
        if (url.EndsWith("/", StringComparison.InvariantCulture))
        {
            url = url.TrimEnd('/');
        }

        var containsParameters = url.Contains("?", StringComparison.InvariantCulture);
        // The token and the account are each skipped when null, but source and theme are always
        // appended.
        if (oneTimeAuthToken != null)
        {
            url = AddParameter(url, "token", oneTimeAuthToken, ref containsParameters);
        }
        if (traderLogin != null)
        {
            url = AddParameter(url, "account", traderLogin.ToString()!, ref containsParameters);
        }

        url = AddParameter(
            url,
            "source",
            _platformKindProvider.GetStringForGetRequest().ToLower(), // Client-Portal requires lower case
            ref containsParameters);
        url = AddParameter(url, "theme", _themeProvider.MainThreadTheme.ToUrlParameterString(), ref containsParameters);
        return url;
    }

    /// <summary>
    /// Exactly one of "?" or "&amp;" is added. The flag is then set to true, so every later call in
    /// the same chain uses "&amp;".
    /// </summary>
    private static string AddParameter(string url, string name, string value, ref bool containsParameters)
    {
        // Append ? if needed
        if (!containsParameters)
        {
            url += "?";
        }

        // Append & if needed
        if (containsParameters)
        {
            url += "&";
        }

        containsParameters = true;

        return url + name + "=" + value;
    }
}
