/*
 * Gives the back stack as a collection for the UI thread.
 */
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.ViewModels.Services.Navigation.BackStack;

public interface IUIThreadBackStack
{
    UIThreadCollection<IBackStackItem> UIThreadBackStack { get; }
}
