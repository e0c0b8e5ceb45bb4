using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.StrategyProviders;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.StartCopying;

/// <summary>
/// Navigation parameters of the start copying screen: the strategy to copy, the account to select
/// first (none: an account that does not follow the strategy yet) and where the screen was opened.
/// </summary>
public sealed class StartCopyingViewModelParameters
{
    public long StrategyProviderId { get; init; }

    public ParentAccountParameters? SelectedAccountParameters { get; init; }

    public ActionMenuLocation ActionMenuLocation { get; init; }

    public static StartCopyingViewModelParameters CreateFrom(IStrategyProvider provider) =>
        new()
        {
            StrategyProviderId = provider.Id,
            ActionMenuLocation = ActionMenuLocation.StrategyProviderDetails
        };
}
