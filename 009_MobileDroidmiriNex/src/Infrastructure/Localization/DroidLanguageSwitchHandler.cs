/*
 * Reacts to a change of the current culture on Android. OnCurrentCultureChanged queues Apply on
 * the main-thread dispatcher. Apply asks the phone culture service whether the main activity's
 * layout direction differs for the new culture. Then, on the UI thread at high priority, it either
 * recreates the main activity or, when the direction is unchanged, raises the culture-changed
 * notification. The constructor asserts that it runs on the main thread.
 */
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Localization;
using Mobile.Droid.miriNex.Services.MainActivity;
using Mobile.Infrastructure.Localization;
using Mobile.ViewModels.Localization;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.Droid.miriNex.Infrastructure.Localization;

public class DroidLanguageSwitchHandler : LanguageSwitchBaseHandler
{
    private readonly ICurrentCultureUIThreadNotificationService _cultureUIThreadNotificationService;
    private readonly ICurrentCultureService _currentCultureService;
    private readonly IUIThreadMainActivityProvider _mainActivityProvider;
    private readonly IMainThreadDispatcher _mainThreadDispatcher;
    private readonly Droid.Infrastructure.Services.Culture.IPhoneCultureService _phoneCultureService;
    private readonly IUIThreadDispatcher _uiThreadDispatcher;

    public DroidLanguageSwitchHandler(ICurrentCultureService currentCultureService, ITopViewModelService topViewModelService,
        IUIThreadMainActivityProvider mainActivityProvider, IUIThreadDispatcher uiThreadDispatcher, IMainThreadDispatcher mainThreadDispatcher,
        Droid.Infrastructure.Services.Culture.IPhoneCultureService phoneCultureService, ICurrentCultureUIThreadNotificationService cultureUIThreadNotificationService)
        : base(currentCultureService, topViewModelService)
    {
        ThreadAssert.IsMain();
        _currentCultureService = currentCultureService;
        _mainActivityProvider = mainActivityProvider;
        _uiThreadDispatcher = uiThreadDispatcher;
        _mainThreadDispatcher = mainThreadDispatcher;
        _phoneCultureService = phoneCultureService;
        _cultureUIThreadNotificationService = cultureUIThreadNotificationService;
    }

    public override void OnCurrentCultureChanged()
    {
        // Apply runs through the main-thread dispatcher rather than on the caller's thread, and
        // the result of ExecuteAsync is not awaited here.
        _mainThreadDispatcher.ExecuteAsync(async () => { await Apply(); }, $"{nameof(DroidLanguageSwitchHandler)}.{nameof(OnCurrentCultureChanged)}");
    }

    private async Task Apply()
    {
        // check if we need the new main activity for another language direction
        bool shouldRecreateActivity = _phoneCultureService.CheckIfMainActivityHasDifferentLanguageDirectionInMainThread(_currentCultureService.GetCurrentCultureName());
        
        
        // The direction check finishes on the main thread before the UI-thread step is queued.
        await _uiThreadDispatcher.ExecuteAsync(() =>
        {
            if (shouldRecreateActivity)
            {
                var currentActivity = _mainActivityProvider.MainActivity;
                // With no main activity there is nothing to recreate, and the culture notification
                // is not raised either.
                if (currentActivity == null)
                {
                    return;
                }

                if (shouldRecreateActivity)
                {
                    currentActivity.Recreate();
                }
            }
            else
            {
                // When the direction is the same, views are told the culture changed instead of
                // rebuilding the activity.
                _cultureUIThreadNotificationService.RaiseCurrentCultureChanged();
            }
        }, $"{nameof(DroidLanguageSwitchHandler)}.{nameof(Apply)}", DispatcherPriority.High);
    }
}
