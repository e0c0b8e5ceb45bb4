using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.Validation;

namespace Mobile.Domain.Copy.Followers.CopyingManagement.RestartCopying.Validation;

/// <summary>
/// Checks whether a stopped follower may restart copying into the selected account; same contract
/// as the start-copying validator, with the restart rule set.
/// </summary>
public interface ICanRestartCopyValidator : ICanStartCopyValidator
{
}
