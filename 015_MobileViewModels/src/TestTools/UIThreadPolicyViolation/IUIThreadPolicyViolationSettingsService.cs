/*
 * A UI thread policy violation on/off setting with a nullable Changed event.
 */
using System;

namespace Mobile.ViewModels.TestTools.UIThreadPolicyViolation;

public interface IUIThreadPolicyViolationSettingsService
{
    event Action? Changed;
    bool IsEnabled { get; set; }
}
