/*
 * Builds Android bundles that carry string keys for navigation targets. One holds the registry key
 * of a tab view model and the other holds the id of a back stack item, each under its own fixed
 * bundle key.
 */
using Android.OS;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Services.Navigation.BackStack;
using Mobile.ViewModels.Services.Navigation.Registry;

namespace Mobile.Droid.miriNex.Navigation
{
    public class DataContextBundleService : IDataContextBundleService
    {
        private readonly IActiveTabViewModelRegistry _activeTabViewModelRegistry;

        public DataContextBundleService(IActiveTabViewModelRegistry activeTabViewModelRegistry)
        {
            _activeTabViewModelRegistry = activeTabViewModelRegistry;
        }

        public Bundle PrepareBundle(ITabViewModel viewModel)
        {
            var bundle = new Bundle();

            // When the view model is not in the active tab registry, the bundle comes back empty,
            // with no TabDataContextKey entry.
            if (_activeTabViewModelRegistry.TryGetKey(viewModel, out var key))
            {
                bundle.PutString("TabDataContextKey", key);
            }

            return bundle;
        }

        public Bundle PrepareBundle(IBackStackItem backStackItem)
        {
            var bundle = new Bundle();
            
            bundle.PutString("BackStackItemKey", backStackItem.Id);

            return bundle;
        }
    }
}
