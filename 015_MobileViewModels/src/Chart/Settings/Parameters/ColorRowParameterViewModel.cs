/*
 * View model for a color setting row. It offers the standard palette as selectable color view
 * models, keeps at most one of them selected, and writes the chosen color back through the setter
 * it was given. The palette is keyed by colors with alpha forced to 0xFF, so a stored color
 * matches a swatch whatever its alpha; a color that is not in the palette leaves nothing selected.
 * The current color lives in a thread-safe field whose change callback calls the setter, and
 * subclasses supply SelectCustomColor for the command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Binding.Core;
using Core.Tools.Extensions;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.System;
using Core.Tools.Threading.SafeFields;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Controls.ColorPicker;
using Mobile.ViewModels.Dialogs.ColorPicker;
using Mobile.ViewModels.Dialogs.ColorPicker.Standard.Palette;

namespace Mobile.ViewModels.Chart.Settings.Parameters;

public abstract class ColorRowParameterViewModel : ViewModel, IColorRowParameterViewModel
{
	private readonly Dictionary<Argb, IColorViewModel> _selectableColors;
	
	private readonly IThreadSafeField<Argb> _colorField;
	
	private readonly Func<Argb> _colorGetter;
	private readonly Action<Argb> _colorSetter;
	
	private IColorViewModel? _selectedColorViewModel;

	protected abstract void SelectCustomColor();
	
	protected ColorRowParameterViewModel(
		Func<Argb> colorGetter,
		Action<Argb> colorSetter,
		IMobileRelayCommandFactory mobileRelayCommandFactory,
		IStandardColorPaletteProvider standardColorPaletteProvider,
		IColorViewModelFactory drawingSheetSelectableColorViewModelFactory)
	{
		_colorGetter = colorGetter;
		_colorSetter = colorSetter;
		
		// The field starts from the getter's value; OnValueChanged passes later changes on to the
		// setter.
		_colorField = ThreadSafeFields.CreateMutable(this, _colorGetter.Invoke(), OnValueChanged);
		
		// Palette colors must stay distinct after alpha is forced to 0xFF, because ToDictionary
		// throws on duplicate keys. Each value is created from the palette color as given,
		// including its alpha.
		_selectableColors = standardColorPaletteProvider
			.GetColorPalette()
			.ColorsFlattened
			.ToDictionary(
				col => col.WithAlpha(0xFF),
				col => drawingSheetSelectableColorViewModelFactory.Create(col));
		
		foreach (var colorViewModel in SelectableColors)
		{
			colorViewModel.WasSelected += SelectableColorSelected;
		}

		// The selection is set directly here, without calling the setter.
		InitializeSelectedColor(_colorGetter.Invoke());
		
		SelectCustomColorCommand = mobileRelayCommandFactory.Create(SelectCustomColor);
	}

	void IColorOwner.SetColorThreadSafe(Argb argb)
	{
		UpdateSelectedColor(argb);
	}

	public IColorViewModel? SelectedColorViewModel
	{
		get => _selectedColorViewModel;
		private set => SetProperty(ref _selectedColorViewModel, value);
	}

	public IMobileCommand SelectCustomColorCommand { get; }
	
	public IEnumerable<IColorViewModel> SelectableColors => _selectableColors.Values;
	
	public Argb Argb
	{
		get => _colorField.Get();
		private set => _colorField.Set(value);
	}
	
	protected void UpdateSelectedColorFromColorGetter()
	{
		UpdateSelectedColor(_colorGetter.Invoke());
	}
	
	/// <summary>
	/// The old selection is cleared first, so a color that is not in the palette ends with no
	/// swatch selected.
	/// </summary>
	private void UpdateSelectedColor(Argb argb)
	{
		if (SelectedColorViewModel != null)
		{
			SelectedColorViewModel.IsSelected = false;
			SelectedColorViewModel = null;
		}
		
		// Setting Argb goes through the thread-safe field, whose callback writes the color to the
		// setter.
		Argb = argb;
		
		InitializeSelectedColor(argb);
	}
	
	private void InitializeSelectedColor(Argb argb)
	{
		if (_selectableColors.TryGetValue(argb.WithAlpha(0xFF), out var colorViewModel))
		{
			colorViewModel.IsSelected = true;
			SelectedColorViewModel = colorViewModel;
		}
	}
	
	private void SelectableColorSelected(IColorViewModel selectedColorViewModel)
	{
		// Picking the swatch that is already selected changes nothing and does not call the setter
		// again.
		if (selectedColorViewModel == SelectedColorViewModel)
		{
			return;
		}
		
		if (SelectedColorViewModel != null)
		{
			SelectedColorViewModel.IsSelected = false;
		}
		
		SelectedColorViewModel = selectedColorViewModel;
		
		// The swatch's own Argb is stored, with the alpha it came with from the palette, not the
		// alpha-forced key.
		Argb = selectedColorViewModel.Argb;
	}
	
	private void OnValueChanged(Argb argb)
	{
		_colorSetter.Invoke(argb);
	}
	
	public override void Dispose()
	{
		_colorField.Dispose();
		SelectCustomColorCommand.Dispose();
		
		// Each swatch is unsubscribed before it is disposed, because they are owned by this view
		// model.
		foreach (var settableColor in SelectableColors)
		{
			settableColor.WasSelected -= SelectableColorSelected;
			settableColor.Dispose();
		}
		
		base.Dispose();
	}
}
