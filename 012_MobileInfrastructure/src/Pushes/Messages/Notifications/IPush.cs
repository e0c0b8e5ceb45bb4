/*
 * Get-only notification model: text fields, a default link, two action title and link pairs, and
 * targeting data, where AccountLogin is a nullable int so that a push can carry no account.
 */
namespace Mobile.Infrastructure.Pushes.Messages.Notifications
{
    public interface IPush
    {
        string Title { get; }
        string Subtitle { get; }
        string Body { get; }
        string DefaultRelativeLink { get; }
        string FirstRelativeLink { get; }
        string FirstActionTitle { get; }
        string SecondRelativeLink { get; }
        string SecondActionTitle { get; }
        int? AccountLogin { get; }
        string PlantId { get; }
        string GroupName { get; }
        string ImageUrl { get; }
        bool ShowForSelectedAccount { get; }
    }
}
