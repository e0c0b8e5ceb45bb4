/*
 * Context menu entry with an icon, title, command, and a destructive flag the view can style.
 */
using Core.Binding.Core;
using System;

namespace Mobile.ViewModels.Controls.ContextMenu;

public interface IContextMenuItemViewModel : IDisposable
{
    ContextMenuIcon Icon { get; }
    IMobileCommand Command { get; }
    string Title { get; }
    bool IsDestructive { get; }
}
