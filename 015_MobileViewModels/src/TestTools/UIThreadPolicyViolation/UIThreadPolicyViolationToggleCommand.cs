/*
 * Toggles the UI thread policy violation setting. Each execution reads IsEnabled from the settings
 * service and writes back its negation, so the state itself lives in that service.
 */
using Mobile.ViewModels.Commands;
using Core.Container;

namespace Mobile.ViewModels.TestTools.UIThreadPolicyViolation;

[Export(InstanceKind.Singleton, typeof(IUIThreadPolicyViolationToggleCommand))]
public class UIThreadPolicyViolationToggleCommand : MobileCommandBase, IUIThreadPolicyViolationToggleCommand
{
    private readonly IUIThreadPolicyViolationSettingsService _uiThreadPolicyViolationSettingsService;

    public UIThreadPolicyViolationToggleCommand(IUIThreadPolicyViolationSettingsService uiThreadPolicyViolationSettingsService) : base(true, false)
    {
        _uiThreadPolicyViolationSettingsService = uiThreadPolicyViolationSettingsService;
    }

    protected override void ExecuteForMainThread()
    {
        _uiThreadPolicyViolationSettingsService.IsEnabled = !_uiThreadPolicyViolationSettingsService.IsEnabled;
    }
}
