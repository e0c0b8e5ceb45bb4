/*
 * Immutable pair of a display name and an address, either of which may be null.
 */
namespace Mobile.Domain.Application.Configuration;

public class RedirectDestination
{
    public RedirectDestination(string? displayName, string? url)
    {
        DisplayName = displayName;
        Url = url;
    }

    public string? DisplayName { get; }
    public string? Url { get; }
}
