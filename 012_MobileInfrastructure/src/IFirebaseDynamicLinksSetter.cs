namespace Mobile.Infrastructure;

/// <summary>
/// Receives the dynamic link that the app was opened with, once the platform has resolved it.
/// </summary>
public interface IFirebaseDynamicLinksSetter
{
    string Link { get; }

    event Action LinkChanged;

    void SetLink(string link);
}
