/*
 * Holds the colour of one indicator line in a thread-safe field and passes every change on to the
 * setter it is given. Both the Argb setter and the picker's callback write that field, so a colour
 * set by binding and one chosen in the palette take the same path. Dispose releases the field and
 * the command.
 */
using System;
using Core.Binding.Core;
using Core.Tools.System;
using Core.Tools.Threading.SafeFields;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Settings.Parameters;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Dialogs.ColorPicker;
using Mobile.ViewModels.Dialogs.ColorPicker.Custom;

namespace Mobile.ViewModels.Chart.IndicatorList.Parameters;

/// <summary>
/// The colour of one line of an indicator. SelectColorCommand opens the colour picker, which hands
/// the chosen colour back through IColorOwner; a new colour is handed to the setter.
/// </summary>
public sealed class ColorParameterViewModel : ViewModel, INamedParameterViewModel, IColorOwner
{
    private readonly Action<Argb> _setValue;
    private readonly Argb? _defaultColor;
    private readonly IThreadSafeField<Argb> _argb;

    public ColorParameterViewModel(Argb value, Argb? defaultColor, string title, Action<Argb> setValue,
        IMobileRelayCommandFactory mobileRelayCommandFactory, ICustomColorSelectionService customColorSelectionService)
    {
        _setValue = setValue;
        _defaultColor = defaultColor;
        Name = title;
        // The field calls OnValueChanged when a new colour is set, which is how changes reach
        // _setValue.
        _argb = ThreadSafeFields.CreateMutable(this, value, OnValueChanged);
        // The palette gets this object as owner together with the default and the current colour;
        // the chosen colour comes back through SetColorThreadSafe.
        SelectColorCommand = mobileRelayCommandFactory.Create(() => customColorSelectionService.ShowColorPalette(this, _defaultColor, Argb));
    }

    public Argb Argb
    {
        get => _argb.Get();
        set => _argb.Set(value);
    }

    public string Name { get; }

    public IMobileCommand SelectColorCommand { get; }

    /// <summary>
    /// Goes through the Argb setter, so a picked colour reaches _setValue just as a bound one does.
    /// </summary>
    void IColorOwner.SetColorThreadSafe(Argb argb) => Argb = argb;

    private void OnValueChanged(Argb argb) => _setValue(argb);

    public override void Dispose()
    {
        _argb.Dispose();
        SelectColorCommand.Dispose();
        base.Dispose();
    }
}
