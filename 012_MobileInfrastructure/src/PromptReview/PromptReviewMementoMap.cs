using Core.Mapper.Configuration;

namespace Mobile.Infrastructure.PromptReview;

public class PromptReviewMementoMap:ClassMap<PromptReviewMemento>
{
    public PromptReviewMementoMap()
    {
        // Registers both memento properties with the mapper so they are part of the saved state.
        Map(m => m.LastPromptReviewDialogShown);
        Map(m => m.RedirectToStoreDates);
    }
}
