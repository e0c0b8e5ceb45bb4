using System.Threading.Tasks;

namespace Mobile.ViewModels.Base;

/// <summary>
/// A screen that receives its navigation parameter after creation. When it is navigated to again
/// while still in the back stack, it is initialized a second time with the new parameter only if
/// IsSecondInitializationAllowed; otherwise it is recreated.
/// </summary>
public interface IInitializableViewModel : INavigatableViewModel
{
    bool IsSecondInitializationAllowed { get; }

    Task InitializeAsync(object parameter);
}
