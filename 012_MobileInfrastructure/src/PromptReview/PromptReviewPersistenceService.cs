/*
 * Exposes the saved review-prompt memento to domain code. The memento is resolved lazily on first
 * access, and a save is requested after each write made through the setter or AddRedirectDate. The
 * constructor asserts that it runs on the main thread.
 */
using System;
using System.Collections.Generic;
using Core.Container;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Persistence;
using Mobile.Domain.PromptReview;

namespace Mobile.Infrastructure.PromptReview;

[Export(typeof(IPromptReviewPersistenceService))]
public class PromptReviewPersistenceService:IPromptReviewPersistenceService
{
    private readonly IPersistenceService _persistenceService;
    private readonly Lazy<PromptReviewMemento> _promptReviewMemento;

    public PromptReviewPersistenceService(Lazy<PromptReviewMemento> promptReviewMemento, IPersistenceService persistenceService)
    {
        ThreadAssert.IsMain();
        _promptReviewMemento = promptReviewMemento;
        _persistenceService = persistenceService;
    }

    public DateTime? LastPromptReviewDialogShown
    {
        get => _promptReviewMemento.Value.LastPromptReviewDialogShown;
        set
        {
            _promptReviewMemento.Value.LastPromptReviewDialogShown = value;
            // The save is started but not awaited, and the member name is passed to the
            // persistence service.
            _persistenceService.SaveAsync(nameof(LastPromptReviewDialogShown));
        }
    }

    /// <summary>
    /// This returns the memento's own list. Adding to it directly skips the save that
    /// AddRedirectDate requests.
    /// </summary>
    public IList<DateTime> RedirectToStoreDates => _promptReviewMemento.Value.RedirectToStoreDates;

    public void AddRedirectDate(DateTime date)
    {
        _promptReviewMemento.Value.RedirectToStoreDates.Add(date);
        _persistenceService.SaveAsync(nameof(AddRedirectDate));
    }
}
