using Mobile.ViewModels.Services.Navigation.BackStack;

namespace Mobile.Droid.miriNex.Views;

/// <summary>
/// A fragment that shows one back-stack item; the back stack synchronization sets its item and
/// initializes it once it is shown.
/// </summary>
public interface IBackStackView
{
    IBackStackItem BackStackItem { get; set; }

    void Initialize();
}
