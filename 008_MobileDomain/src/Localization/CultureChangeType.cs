/*
 * What triggered a culture change: the user, automatic, or programmatic.
 */
namespace Mobile.Domain.Localization;

public enum CultureChangeType
{
    ByUser, Automatically, Programmatically
}
