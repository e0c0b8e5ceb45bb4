/*
 * Holds settable main menu opened and enabled flags, each with its own main-thread change event.
 */
using System;

namespace Mobile.ViewModels.Services;

public interface IMainMenuVisibilityService
{
    bool IsOpened { get; set; }

    bool IsEnabled { get; set; }

    event Action IsOpenedChangedInMainThread;

    event Action IsEnabledChangedInMainThread;
}
