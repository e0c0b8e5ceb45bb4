using Android.OS;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Services.Navigation.BackStack;

namespace Mobile.Droid.miriNex.Navigation
{
    /// <summary>
    /// Makes the fragment arguments that let a recreated fragment find its view model again.
    /// </summary>
    public interface IDataContextBundleService
    {
        Bundle PrepareBundle(ITabViewModel viewModel);

        Bundle PrepareBundle(IBackStackItem backStackItem);
    }
}
