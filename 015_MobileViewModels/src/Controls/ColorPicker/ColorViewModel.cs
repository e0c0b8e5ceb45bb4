/*
 * Models one selectable color swatch, keeping its color and selection flag in thread-safe fields
 * and exposing SelectCommand, which only sets the flag to true. When the flag's change callback
 * sees true, WasSelected is raised with this instance so the owning row or palette can clear its
 * other swatches; a change to false raises nothing.
 */
using Core.Binding.Core;
using Core.Tools.Extensions;
using Core.Tools.System;
using Core.Tools.Threading.SafeFields;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;

namespace Mobile.ViewModels.Controls.ColorPicker;

public class ColorViewModel : ViewModel, IColorViewModel
{
    private readonly IThreadSafeField<Argb> _color;
    private readonly IThreadSafeField<bool> _isSelected;

    public ColorViewModel(in Argb argb,
                          IMobileRelayCommandFactory mobileRelayCommandFactory)
    {
        _color = ThreadSafeFields.CreateMutable(this, argb);
        _isSelected = ThreadSafeFields.CreateMutable(this, false, OnIsSelectedChanged);

        Argb = argb;
        SelectCommand = mobileRelayCommandFactory.Create(Select);
    }

    public Argb Argb
    {
        get => _color.Get();
        set => _color.Set(value);
    }

    public IMobileCommand SelectCommand { get; }

    public bool IsSelected
    {
        get => _isSelected.Get();
        set => _isSelected.Set(value);
    }

    public event Action<IColorViewModel>? WasSelected;

    /// <summary>
    /// Only a true value raises WasSelected, so owners that clear other swatches by setting them to
    /// false do not set off a chain of further events.
    /// </summary>
    private void OnIsSelectedChanged(bool latestValue)
    {
        if (latestValue)
            WasSelected.Raise(this);
    }

    private void Select()
    {
        IsSelected = true;
    }

    public override void Dispose()
    {
        SelectCommand.Dispose();

        _color.Dispose();
        _isSelected.Dispose();

        base.Dispose();
    }
}
