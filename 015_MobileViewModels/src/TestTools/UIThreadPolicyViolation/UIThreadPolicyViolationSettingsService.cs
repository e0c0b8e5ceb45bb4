using System;
using Core.Container;
using Core.Tools.Extensions;

namespace Mobile.ViewModels.TestTools.UIThreadPolicyViolation;

/// <summary>
/// Whether the UI thread policy reports violations (disk or network access on the UI thread).
/// Changed fires only when the switch actually flips.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IUIThreadPolicyViolationSettingsService))]
public class UIThreadPolicyViolationSettingsService : IUIThreadPolicyViolationSettingsService
{
    private bool _isEnabled;

    public event Action? Changed;

    public bool IsEnabled
    {
        get => _isEnabled;
        set
        {
            if (_isEnabled == value)
                return;

            _isEnabled = value;
            Changed.Raise();
        }
    }
}
