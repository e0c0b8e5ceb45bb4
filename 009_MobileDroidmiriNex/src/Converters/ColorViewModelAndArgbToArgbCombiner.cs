/*
 * Picks the colour to show. The colour view model's Argb is used when a view model is present, and
 * the separate Argb value is used otherwise.
 */
using System;
using Core.Binding.BindingContext;
using Core.Binding.Combiners;
using Core.Tools.System;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.ViewModels.Controls.ColorPicker;

namespace Mobile.Droid.miriNex.Converters;

public sealed class ColorViewModelAndArgbToArgbCombiner : ValueCombiner<IColorViewModel, Argb, Argb>
{
    private ColorViewModelAndArgbToArgbCombiner()
    {
    }

    /// <summary>
    /// When colorViewModelValue is null, the second input is returned, so the second input acts as
    /// the fallback.
    /// </summary>
    protected override Argb Convert(IColorViewModel colorViewModelValue, Argb argbValue)
    {
        return colorViewModelValue == null ? argbValue : colorViewModelValue.Argb;
    }

    public static readonly ColorViewModelAndArgbToArgbCombiner Instance = new ColorViewModelAndArgbToArgbCombiner();
}
