using System;

namespace Mobile.ViewModels.Controls.ActionBar;

/// <summary>
/// How the top bar behaves: shown or hidden, and whether it scrolls away with the content.
/// </summary>
[Flags]
public enum ActionBarState
{
    Hidden = 0,
    Show = 1,
    Scrollable = 2,
    ShowScrollable = Show | Scrollable
}
