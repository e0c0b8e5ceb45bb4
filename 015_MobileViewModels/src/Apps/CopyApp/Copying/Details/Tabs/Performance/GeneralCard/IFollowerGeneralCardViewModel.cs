/*
 * Presents the general card of a follower's performance tab: deposit currency, trader login,
 * preformatted equity and equity stop-loss text, and status with its description.
 */
using Core.Tools.NotifyPropertyChanged;
using Mobile.Domain.Copy.Followers;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.Details.Tabs.Performance.GeneralCard;

public interface IFollowerGeneralCardViewModel : IViewModel, INotifyPropertyChanged, IDisposable
{
    string FollowerDepositCurrency { get; }

    long TraderLogin { get; }

    /// <summary>
    /// Leverage and AllTimeRoi are nullable, so callers must handle a missing value.
    /// </summary>
    decimal? Leverage { get; }

    decimal? AllTimeRoi { get; }

    string Equity { get; }

    string EquityStopLoss { get; }

    FollowerStatus FollowerStatus { get; }

    bool IsCollateralOver { get; }

    string FollowerStatusDescription { get; }
}
