/*
 * Saved review-prompt state: when the last prompt was shown, and the store-redirect times, with
 * the list empty by default.
 */
using Mobile.Domain.Persistence;

namespace Mobile.Infrastructure.PromptReview;

public class PromptReviewMemento:IRootMemento
{
    public DateTime? LastPromptReviewDialogShown { get; set; }
    public List<DateTime> RedirectToStoreDates { get; set; } = [];
}
