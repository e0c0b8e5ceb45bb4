/*
 * Carries the follower and the action-menu location into initialization; the parameterless form
 * leaves Follower null, which InitializeAsync logs before abandoning setup.
 */
using Mobile.Domain.Copy.Followers;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.AddFunds;

public class AddFundsViewModelParameter
{
  public AddFundsViewModelParameter()
  {
  }

  public AddFundsViewModelParameter(IFollower follower, ActionMenuLocation actionMenuLocation)
  {
    Follower = follower;
    ActionMenuLocation = actionMenuLocation;
  }

  public IFollower? Follower { get; init; }
  public ActionMenuLocation ActionMenuLocation { get; init; }
}
