/*
 * Returns the fragment currently shown in the main activity's navigation container, read on the UI
 * thread through the activity provider.
 */
using AndroidX.Fragment.App;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using Mobile.Droid.Infrastructure.Navigation;
using Mobile.Droid.Infrastructure.Views;

namespace Mobile.Droid.miriNex.Services.MainActivity;

public class TopFragmentUIThreadService : ITopFragmentUIThreadService
{
    private readonly IUIThreadMainActivityProvider _mainActivityUIThreadService;

    public TopFragmentUIThreadService(IUIThreadMainActivityProvider mainActivityUIThreadService)
    {
        _mainActivityUIThreadService = mainActivityUIThreadService;
    }

    public IFragmentWithDataContext TopFragment
    {
        get
        {
            ThreadAssert.IsUI();

            // The pattern match also covers a null main activity, which gives a null result.
            if (_mainActivityUIThreadService.MainActivity is FragmentActivity mainActivity)
            {
                // Only the fragment in the NavigationContainer is considered, so fragments in
                // other containers or dialogs are not returned.
                return mainActivity.SupportFragmentManager.FindFragmentById(Resource.Id.NavigationContainer).CastTo<IFragmentWithDataContext>();
            }

            return null;
        }
    }
}
