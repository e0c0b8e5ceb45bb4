/*
 * Levels of which copy requests are allowed, ranging from none to all. Every name after the first
 * four is an alias that shares one of their values; for example, NotAvailable equals
 * RequestsDisabled, which is 0.
 */
namespace Mobile.Domain.Copy
{
    public enum AvailableStatus
    {
        RequestsDisabled,
        FilteredStrategiesRequestsAllowed,
        FollowersRequestsAllowed,
        AllRequestsAllowed,
        NotAvailable = RequestsDisabled,
        Enabled = AllRequestsAllowed,
        Available = AllRequestsAllowed,
        ProviderIsAvailable = AllRequestsAllowed,
        OnlyCopyTrading = FollowersRequestsAllowed,
        PerformingSlowerThanUsual = FilteredStrategiesRequestsAllowed,
    }
}
