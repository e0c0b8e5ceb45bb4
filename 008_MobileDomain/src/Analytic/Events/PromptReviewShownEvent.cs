
namespace Mobile.Domain.Analytic.Events;

/// <summary>
/// записывается когда показывается промт ревью
/// </summary>
/// <param name="ProfitInUsd">сумма прибыли в юсд</param>
/// <param name="ReviewOpened">открылось ли окно система пейшл добавления ревью</param>
public sealed record PromptReviewShownEvent(decimal ProfitInUsd, bool ReviewOpened)
    : IAnalyticEvent;
