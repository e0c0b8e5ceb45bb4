using System;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Base.Tabs;

namespace Mobile.ViewModels.Services.Navigation
{
    /// <summary>
    /// The screen on top of the back stack, on the main thread. "Except overlays" skips dialogs and
    /// bottom sheets shown over a screen; the tab members look into the selected tab of a tabbed
    /// screen.
    /// </summary>
    public interface ITopViewModelService
    {
        INavigatableViewModel NavigatableViewModel { get; }

        Type TypeOfNavigatableViewModel { get; }

        INavigatableViewModel NavigatableViewModelExceptOverlays { get; }

        Type TypeOfNavigatableViewModelExceptOverlays { get; }

        ITabViewModel MainThreadCurrentTabViewModel { get; }

        /// <summary>
        /// The selected tab of the top screen except overlays, or that screen itself when it has
        /// no tabs.
        /// </summary>
        object TabOrNavigatableViewModelExceptOverlays { get; }

        event Action TypeOfNavigatableViewModelChanged;

        event Action NavigatableViewModelExceptOverlaysChanged;

        event Action TypeOfNavigatableViewModelExceptOverlaysChanged;

        /// <summary>
        /// Raised with the previous and the current value of TabOrNavigatableViewModelExceptOverlays.
        /// </summary>
        event Action<object, object> TabOrNavigatableViewModelChanged;
    }
}
