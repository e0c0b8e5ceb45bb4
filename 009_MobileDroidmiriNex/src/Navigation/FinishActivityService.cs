/*
 * Ends the app's main activity on request, reading it through the provider's UI-thread accessor,
 * and logs whether there was one to finish.
 */
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Threading.Asserts;
using Mobile.Droid.miriNex.Services.MainActivity;
using Mobile.Droid.miriNex.Views.Main;
using Mobile.Droid.ViewModels.Navigation;

namespace Mobile.Droid.miriNex.Navigation;

public class FinishActivityService : IFinishActivityService
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(FinishActivityService));

    private readonly IUIThreadMainActivityProvider _mainActivityProvider;

    public FinishActivityService(IUIThreadMainActivityProvider mainActivityProvider)
    {
        _mainActivityProvider = mainActivityProvider;
    }

    public void FinishLastActivity()
    {
        ThreadAssert.IsUI();

        // When the provider holds no main activity there is nothing to finish, so the call only
        // logs a warning.
        if (_mainActivityProvider.MainActivity is not {} mainActivity)
        {
            _logger.Warn("Cannot finish MainActivity because it is null");
            return;
        }
            
        _logger.Info("Finishing MainActivity");
        // FinishAndRemoveTask finishes the activity and also removes its task from the recent
        // tasks list.
        mainActivity.FinishAndRemoveTask();
    }
}
