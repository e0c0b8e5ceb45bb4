/*
 * Signals through a parameterless event that the toolbar items changed.
 */
using System;

namespace Mobile.ViewModels.Base;

public interface INotifyToolbarItemsChanged
{
    event Action ToolbarItemsChanged;
}
