/*
 * Toolbar item that lets the user choose which followers the copying tab lists. The command opens
 * a single-choice dialog with three fixed filter combinations and preselects the one equal to the
 * stored filter. It writes the picked combination back to storage only when the dialog succeeds,
 * so readers of the storage see the change. The item holds no state of its own besides the
 * command.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core.Binding.Core;
using Core.Container;
using Mobile.Domain.Copy.Followers.Filter;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Base.TabToolbarItems;
using Mobile.ViewModels.Commands.Async.Factories;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.Dialogs;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.TabToolbarItems;

/// <summary>
/// Opens a choice of which followers the copying tab lists: all, the active ones (paused included)
/// or the stopped ones. The choice is written to the followers filter storage.
/// </summary>
[Export(InstanceKind.Dependency, typeof(IFollowersFilterToolbarItemViewModel))]
public class FollowersFilterToolbarItemViewModel : ViewModel, IFollowersFilterToolbarItemViewModel
{
    /// <summary>
    /// The combinations are flag unions; the dialog and ToText compare against them exactly.
    /// </summary>
    private const FollowersFilterType AllFollowers = FollowersFilterType.Active | FollowersFilterType.Stopped | FollowersFilterType.Paused;
    /// <summary>
    /// Paused followers count as active in this filter.
    /// </summary>
    private const FollowersFilterType ActiveFollowers = FollowersFilterType.Active | FollowersFilterType.Paused;

    /// <summary>
    /// Gives the order of the dialog items: all, active, stopped.
    /// </summary>
    private static readonly IReadOnlyList<FollowersFilterType> _choices = new[] { AllFollowers, ActiveFollowers, FollowersFilterType.Stopped };

    private readonly IDialogService _dialogService;
    private readonly IFollowersFilterStorage _followersFilterStorage;

    public FollowersFilterToolbarItemViewModel(IDialogService dialogService, IFollowersFilterStorage followersFilterStorage,
        IAsyncMobileRelayCommandFactory asyncMobileRelayCommandFactory)
    {
        _dialogService = dialogService;
        _followersFilterStorage = followersFilterStorage;
        Command = asyncMobileRelayCommandFactory.Create(ShowFilterDialog);
    }

    public TabToolbarItemKind Kind => TabToolbarItemKind.FilterFollowers;

    public bool IsVisible => true;

    public IMobileCommand Command { get; }

    /// <summary>
    /// The item shows as its icon only.
    /// </summary>
    public string Title => string.Empty;

    private async Task ShowFilterDialog()
    {
        // Only an exact match of the stored flags selects a choice. Any other stored combination,
        // such as Active without Paused, preselects the All choice.
        var current = _choices.FirstOrDefault(choice => choice == _followersFilterStorage.FilterTypes, AllFollowers);
        var result = await _dialogService.ShowSingleChoiceItemsDialogAsync(string.Empty, _choices, current, ToText,
            AnalyticScreen.FollowersFilterToolbarDialog);

        // A dialog that is cancelled or fails leaves the stored filter unchanged.
        if (result.IsSuccess)
            _followersFilterStorage.FilterTypes = result.Value;
    }

    /// <summary>
    /// Any value other than the two combinations, including Stopped, gets the Stopped text.
    /// </summary>
    private static string ToText(FollowersFilterType filterType) => filterType switch
    {
        AllFollowers => MobileStrings.All,
        ActiveFollowers => MobileStrings.Copy_Active,
        _ => MobileStrings.Stopped,
    };

    public override void Dispose()
    {
        Command.Dispose();
        base.Dispose();
    }
}
