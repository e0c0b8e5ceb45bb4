/*
 * Keeps the expanded state of a group row and tells listeners only when that state really changes.
 * Subclasses only have to supply Items.
 */
using System;
using System.Collections.Generic;
using Core.Binding.Core;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.ViewModels.Base;

/// <summary>
/// Base of an expandable group row. Setting IsExpanded to a new value raises PropertyChanged and
/// IsExpandedChanged; ToggleIsExpandedCommand flips it.
/// </summary>
public abstract class ExpandableViewModelBase<T> : ViewModel, IExpandableGroup<T>
{
    private bool _isExpanded;

    protected ExpandableViewModelBase(IMobileRelayCommandFactory mobileRelayCommandFactory)
    {
        ToggleIsExpandedCommand = mobileRelayCommandFactory.Create(ToggleIsExpanded);
    }

    public abstract IEnumerable<T> Items { get; }

    public bool IsExpanded
    {
        get => _isExpanded;
        set
        {
            // Assigning the current value returns here, so a no-op set fires neither
            // PropertyChanged nor IsExpandedChanged.
            if (_isExpanded == value)
            {
                return;
            }

            _isExpanded = value;
            RaisePropertyChanged();
            // Fired after PropertyChanged with the group itself as the argument, so one handler
            // can track many groups. It is null-checked because it may have no subscribers.
            IsExpandedChanged?.Invoke(this);
        }
    }

    public IMobileCommand ToggleIsExpandedCommand { get; }

    public event Action<IExpandableGroup<T>> IsExpandedChanged;

    private void ToggleIsExpanded()
    {
        IsExpanded = !IsExpanded;
    }

    public override void Dispose()
    {
        // The command is created in the constructor, so this class owns it and disposes it.
        ToggleIsExpandedCommand.Dispose();
        base.Dispose();
    }
}
