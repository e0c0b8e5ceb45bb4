/*
 * Persists, as a nullable date, when the review prompt was last shown, plus a list of store
 * redirect dates with an add method.
 */
using System;
using System.Collections.Generic;

namespace Mobile.Domain.PromptReview
{
    public interface IPromptReviewPersistenceService
    {
        DateTime? LastPromptReviewDialogShown { get; set; }

        IList<DateTime> RedirectToStoreDates { get; }

        void AddRedirectDate(DateTime date);
    }
}
