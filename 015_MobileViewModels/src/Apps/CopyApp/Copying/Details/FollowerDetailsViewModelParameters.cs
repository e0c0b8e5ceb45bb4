using Mobile.ViewModels.Base.Tabs;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.Details;

/// <summary>
/// Opens the details of one follower on DesiredTabKind (the performance tab by default).
/// </summary>
public class FollowerDetailsViewModelParameters : TabbedViewModelInitParameters<FollowerDetailsTabKind>
{
    public long FollowerId { get; set; }

    public static FollowerDetailsViewModelParameters Create(long followerId)
    {
        return new FollowerDetailsViewModelParameters { FollowerId = followerId };
    }

    public override string ToString()
    {
        return $"FollowerId: {FollowerId}, DesiredTabKind: {DesiredTabKind}";
    }
}
