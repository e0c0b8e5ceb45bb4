
/*
 * Declares a service interface with no members; types are registered and resolved by it.
 */
namespace Mobile.Infrastructure.PromptReview;

public interface IPromptReviewDaemon
{
}
