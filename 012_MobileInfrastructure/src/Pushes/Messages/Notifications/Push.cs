/*
 * Immutable record holding one incoming push's texts, relative links, action titles, target
 * account and plant, image and selected-account flag.
 */
namespace Mobile.Infrastructure.Pushes.Messages.Notifications;

public record Push(
    string GroupName,
    string Title,
    string Subtitle,
    string Body,
    string DefaultRelativeLink,
    string FirstRelativeLink,
    string FirstActionTitle,
    string SecondRelativeLink,
    string SecondActionTitle,
    int? AccountLogin,
    string PlantId,
    string ImageUrl,
    bool ShowForSelectedAccount) : IPush;
