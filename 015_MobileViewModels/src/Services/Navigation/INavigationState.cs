/*
 * Holds a flag marking navigation as locked, readable and settable.
 */
namespace Mobile.ViewModels.Services.Navigation
{
    public interface INavigationState
    {
        bool IsLocked { get; set; }
    }
}
