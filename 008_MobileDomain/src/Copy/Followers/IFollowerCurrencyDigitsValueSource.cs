using Mobile.Domain.ValueSources;

namespace Mobile.Domain.Copy.Followers;

/// <summary>
/// Number of digits of the deposit currency of a follower's parent account.
/// </summary>
public interface IFollowerCurrencyDigitsValueSource : IValueSourcePerDependency<int>
{
}
