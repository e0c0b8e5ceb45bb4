/*
 * Start copying warning page: five settable checkboxes each with a toggle command, broker and
 * strategy names, a sticky button with its title and command, and a command that shows the EULA.
 */
using System;
using Core.Binding.Core;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Apps.CopyApp.Copying;

public interface IStartCopyingWarningPageViewModel : INavigatableViewModel, IDisposable
{
    bool Checkbox1 { get; set; }

    bool Checkbox2 { get; set; }

    bool Checkbox3 { get; set; }

    bool Checkbox4 { get; set; }

    bool Checkbox5 { get; set; }

    /// <summary>
    /// Each checkbox has both a settable flag and a toggle command, so it can be bound two-way or
    /// flipped by a command.
    /// </summary>
    IMobileCommand ToggleCheckbox1 { get; }

    IMobileCommand ToggleCheckbox2 { get; }

    IMobileCommand ToggleCheckbox3 { get; }

    IMobileCommand ToggleCheckbox4 { get; }

    IMobileCommand ToggleCheckbox5 { get; }

    string BrokerTitle { get; }
    string StrategyName { get; }

    string StickyButtonTitle { get; }
    IMobileCommand StickyButtonCommand { get; }

    IMobileCommand ShowEulaCommand { get; }
}
