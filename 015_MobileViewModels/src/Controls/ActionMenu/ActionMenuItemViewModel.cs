using System;
using Core.Binding.Core;
using Core.Tools.Extensions;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Controls.ActionMenu;

/// <summary>
/// Base of an action menu entry. Setting IsVisible to a new value raises PropertyChanged and
/// IsVisibleChanged, so the menu can add or drop the entry.
/// </summary>
public abstract class ActionMenuItemViewModel : ViewModel, IActionMenuItemViewModel
{
    private bool _isVisible;

    public abstract string Caption { get; }

    public virtual string Subtitle => string.Empty;

    public abstract IMobileCommand Command { get; }

    public bool IsVisible
    {
        get => _isVisible;
        protected set
        {
            if (_isVisible == value)
            {
                return;
            }

            _isVisible = value;
            RaisePropertyChanged();
            IsVisibleChanged.Raise();
        }
    }

    public event Action IsVisibleChanged;
}
