/*
 * Creates a follower view model from a follower, deposit currency name and its digit count.
 */
using Mobile.Domain.Copy.Followers;

namespace Mobile.ViewModels.Apps.CopyApp.Copying;

public interface IFollowerViewModelFactory
{
    IFollowerViewModel Create(IFollower follower, string depositCurrency, int depositCurrencyDigits);
}
