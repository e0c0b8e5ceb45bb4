using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Services.Copy;

/// <summary>
/// The deposit currency name of a follower account; null while unknown.
/// </summary>
public interface IFollowerCurrencyNameValueSource : IValueSource<string>
{
}
