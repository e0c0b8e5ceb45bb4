/*
 * Describes the tabbed follower details page: a default action button with title, command and
 * visibility, an action menu, and flags for a warning and a grayed background.
 */
using Core.Binding.Core;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Controls.ActionButton;
using Mobile.ViewModels.Controls.ActionMenu;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.Details;

public interface IFollowerDetailsViewModel : ITabbedPageViewModel, IActionButtonOwner
{
    string DefaultActionButtonTitle { get; }

    IMobileCommand DefaultActionButtonCommand { get; }

    bool DefaultActionButtonVisible { get; }

    IEnumerable<IActionMenuItemViewModel> ActionMenuItems { get; }

    /// <summary>
    /// The visible items are a UI-thread collection kept apart from the full ActionMenuItems
    /// enumeration.
    /// </summary>
    IUIThreadCollection<IActionMenuItemViewModel> VisibleActionMenuItems { get; }

    bool IsActionMenuButtonVisible { get; }

    bool IsWarningVisible { get; }

    /// <summary>
    /// This is the only settable member of the page.
    /// </summary>
    bool IsGrayedBackgroundVisible { get; set; }

    IMobileCommand ConfirmationRequiredForInteractWithStrategiesCommand { get; }
}
