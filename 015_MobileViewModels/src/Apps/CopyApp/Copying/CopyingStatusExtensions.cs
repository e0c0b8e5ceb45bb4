using System;
using Mobile.Domain.Copy.Followers;
using Mobile.LocalizedStrings;

namespace Mobile.ViewModels.Apps.CopyApp.Copying;

/// <summary>
/// The copying status that a follower row shows, and its text.
/// </summary>
public static class CopyingStatusExtensions
{
    /// <summary>
    /// A started follower with an equity stop loss shows as ActiveEquityStopLoss. Paused or
    /// stopped following counts as stopped, and a deleted follower as an error.
    /// </summary>
    public static CopyingStatus CalculateCopyingStatus(this IFollower follower)
    {
        switch (follower.FollowerStatus)
        {
            case FollowerStatus.Started:
                return follower.EquityStopLossThreshold.HasValue ? CopyingStatus.ActiveEquityStopLoss : CopyingStatus.Started;
            case FollowerStatus.Stopping:
                return CopyingStatus.Stopping;
            case FollowerStatus.Stopped:
            case FollowerStatus.FollowingAndCopyOperationsPaused:
            case FollowerStatus.FollowingAndOpeningPositionsPaused:
            case FollowerStatus.FollowingAndCopyOperationsStopped:
                return CopyingStatus.Stopped;
            case FollowerStatus.Error:
            case FollowerStatus.Deleted:
                return CopyingStatus.Error;
            default:
                throw new ArgumentOutOfRangeException(nameof(follower), follower.FollowerStatus, null);
        }
    }

    /// <summary>
    /// Read on every call, so the text follows the current culture.
    /// </summary>
    public static string GetDescription(this CopyingStatus copyingStatus)
    {
        switch (copyingStatus)
        {
            case CopyingStatus.ActiveEquityStopLoss:
            case CopyingStatus.Started:
                return MobileStrings.Copy_Active;
            case CopyingStatus.Stopping:
                return MobileStrings.Stopping;
            case CopyingStatus.Stopped:
                return MobileStrings.Stopped;
            case CopyingStatus.Error:
                return MobileStrings.Error;
            default:
                throw new ArgumentOutOfRangeException(nameof(copyingStatus), copyingStatus, null);
        }
    }
}
