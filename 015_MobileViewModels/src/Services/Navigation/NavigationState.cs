/*
 * Shared mutable flag recording whether navigation is locked; it holds no logic.
 */
using Core.Container;

namespace Mobile.ViewModels.Services.Navigation
{
    [Export(typeof(INavigationState))]
    public sealed class NavigationState : INavigationState
    {
        public bool IsLocked { get; set; }
    }
}
