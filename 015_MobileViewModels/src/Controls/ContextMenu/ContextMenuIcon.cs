/*
 * Icons a context menu item can show.
 */
namespace Mobile.ViewModels.Controls.ContextMenu;

public enum ContextMenuIcon
{
    Settings,
    Alert,
    Contract,
    Expand
}
