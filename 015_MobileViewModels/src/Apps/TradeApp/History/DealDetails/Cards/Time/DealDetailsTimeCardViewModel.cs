using System.Globalization;
using Mobile.Domain.User;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.DealDetails;
using Mobile.ViewModels.DealDetails.Time;

namespace Mobile.ViewModels.Apps.TradeApp.History.DealDetails.Cards.Time;

/// <summary>
/// The times of a closing deal (of the account's history or a copied one) in the user's time offset:
/// when its position opened, when the deal was created (matched) and when it was executed, which
/// closed the position.
/// </summary>
public sealed class DealDetailsTimeCardViewModel : ViewModel, IDealDetailsTimeCardViewModel
{
    public DealDetailsTimeCardViewModel(DateTime? positionOpenTime, DateTime createTime, DateTime executionTime,
                                        IUserTimeOffsetService userTimeOffsetService, IDealDetailsFieldsVisibilityProvider visibilityProvider)
    {
        string Format(DateTime? utc) => (utc + userTimeOffsetService.UserTimeOffset)?.ToString("G", CultureInfo.CurrentCulture) ?? "–";

        OpeningTime = Format(positionOpenTime);
        MatchingTime = Format(createTime);
        ExecutionTime = ClosingTime = Format(executionTime);
        IsMatchingTimeVisible = visibilityProvider.IsMatchingTimeVisible;
        IsExecutionTimeVisible = visibilityProvider.IsExecutionTimeVisible;
    }

    public string MatchingTime { get; }

    public string OpeningTime { get; }

    public string ExecutionTime { get; }

    public string ClosingTime { get; }

    public bool IsClosingTimeVisible => true;

    public bool IsMatchingTimeVisible { get; }

    public bool IsExecutionTimeVisible { get; }
}
